/*
 * Passenger categories numbered from 1. The member names are lower-case, so their ToString text is
 * too.
 */
namespace Torvovex.Utilities.PaymentWidget.Models.BookingApi.FlightTax
{
    public enum FlightTaxParticipantType
    {
        adult = 1,
        child = 2,
        infant = 3,
        youth = 4
    }
}
