/*
 * Reason attached to a status change, with an optional id, a note and a reason string.
 */
namespace Torvovex.Utilities.PaymentWidget.Models.BookingApi.OrderHistory
{
    public class TransitionChangeReasonGetModel
    {
        public long? Id { get; set; }

        public string Note { get; set; }

        public string Reason { get; set; }
    }
}
