/*
 * Fee kinds numbered from 1, so the value 0 matches no member.
 */
namespace Torvovex.Utilities.PaymentWidget.Models.BookingApi.FlightTax
{
    public enum FlightTaxFeeType
    {
        Fare = 1,
        Tax = 2
    }
}
