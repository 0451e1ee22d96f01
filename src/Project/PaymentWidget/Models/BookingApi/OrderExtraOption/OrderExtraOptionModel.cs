/*
 * Descriptive data of an order extra option: name, description and supplier code. It also has two
 * nullable flags, one marking a special request and one controlling display in documentation.
 */
using Torvovex.Utilities.PaymentWidget.Models.BookingApi.Participant;
using Torvovex.Utilities.PaymentWidget.Models.BookingApi.Price;

namespace Torvovex.Utilities.PaymentWidget.Models.BookingApi.OrderExtraOption
{
    public class OrderExtraOptionModel
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public string SupplierCode { get; set; }

        public bool? IsSpecialRequest { get; set; }

        public bool? DisplayInDocumentation { get; set; }
    }
}
