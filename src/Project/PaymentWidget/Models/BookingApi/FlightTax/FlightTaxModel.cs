/*
 * A flight tax line with an optional DtoId, a participant type and a fee type. Its supplier, buy,
 * sell and gross prices use PriceCreateUpdateModel rather than the PriceGetModel found on the read
 * models. NumberOfPax is nullable.
 */
using Torvovex.Utilities.PaymentWidget.Models.BookingApi.Price;

namespace Torvovex.Utilities.PaymentWidget.Models.BookingApi.FlightTax
{
    public class FlightTaxModel
    {
        public long? DtoId { get; set; }
        
        public FlightTaxParticipantType ParticipantType { get; set; }

        public FlightTaxFeeType FeeType { get; set; }

        public PriceCreateUpdateModel SupplierPrice { get; set; }

        public PriceCreateUpdateModel BuyPrice { get; set; }

        public PriceCreateUpdateModel SellPrice { get; set; }

        public PriceCreateUpdateModel GrossPrice { get; set; }

        public int? NumberOfPax { get; set; }
    }
}
