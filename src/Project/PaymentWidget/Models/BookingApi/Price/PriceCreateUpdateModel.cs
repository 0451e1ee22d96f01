/*
 * Holds a price to create or update, as a decimal amount and a currency string.
 */
namespace Torvovex.Utilities.PaymentWidget.Models.BookingApi.Price
{
    public class PriceCreateUpdateModel
    {
        public decimal Amount { get; set; }

        public string Currency { get; set; }
    }
}
