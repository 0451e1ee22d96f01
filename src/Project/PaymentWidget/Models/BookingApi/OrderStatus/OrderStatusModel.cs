/*
 * Order status with no members beyond StaticEntityModel.
 */
using Torvovex.Utilities.PaymentWidget.Models.BookingApi.OrderTransition;

namespace Torvovex.Utilities.PaymentWidget.Models.BookingApi.OrderStatus
{
    public class OrderStatusModel : StaticEntityModel
    {
    }
}
