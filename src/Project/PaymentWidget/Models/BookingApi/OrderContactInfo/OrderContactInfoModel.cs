/*
 * Contact details of one booking order. BookingOrderId is always set, while Id is nullable.
 */
namespace Torvovex.Utilities.PaymentWidget.Models.BookingApi.OrderContactInfo
{
    public class OrderContactInfoModel
    {
        public long? Id { get; set; }
        
        public long BookingOrderId { get; set; }

        public string Address { get; set; }

        public string City { get; set; }

        public string Postcode { get; set; }

        public string Telephone { get; set; }
    }
}
