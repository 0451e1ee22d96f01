/*
 * A history record: optional package, order, status transition and user ids, with the user type
 * and process as strings.
 */
namespace Torvovex.Utilities.PaymentWidget.Models.BookingApi.OrderHistory
{
    public class OrderHistoryModel
    {
        public long? PackageId { get; set; }

        public long? BookingOrderId { get; set; }

        public long? StatusTransitionId { get; set; }

        public long? UserId { get; set; }

        public string UserType { get; set; }

        public string Process { get; set; }
    }
}
