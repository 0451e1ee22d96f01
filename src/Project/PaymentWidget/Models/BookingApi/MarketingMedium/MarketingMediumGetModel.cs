/*
 * Marketing medium of a booking, carrying only what StaticEntityModel defines.
 */
using Torvovex.Utilities.PaymentWidget.Models.BookingApi.Booking;

namespace Torvovex.Utilities.PaymentWidget.Models.BookingApi.MarketingMedium
{
    public class MarketingMediumGetModel : StaticEntityModel
    {
        
    }
}
