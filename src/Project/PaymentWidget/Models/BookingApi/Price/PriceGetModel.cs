/*
 * Holds a price as a decimal amount and a currency string, the same shape as the create model.
 */
namespace Torvovex.Utilities.PaymentWidget.Models.BookingApi.Price
{
    public class PriceGetModel
    {
        public decimal Amount { get; set; }

        public string Currency { get; set; }
    }
}
