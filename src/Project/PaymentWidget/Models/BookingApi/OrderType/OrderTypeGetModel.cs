/*
 * Order type with no members beyond StaticEntityModel.
 */
using Torvovex.Utilities.PaymentWidget.Models.BookingApi.OrderTransition;

namespace Torvovex.Utilities.PaymentWidget.Models.BookingApi.OrderType
{
    public class OrderTypeGetModel : StaticEntityModel
    {
        
    }
}
