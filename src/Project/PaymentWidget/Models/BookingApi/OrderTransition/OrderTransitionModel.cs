/*
 * Order transition with no members beyond StaticEntityModel.
 */
using Torvovex.Utilities.PaymentWidget.Models.BookingApi.OrderTransition;

namespace Torvovex.Utilities.PaymentWidget.Models.BookingApi.OrderTransition
{
    public class OrderTransitionModel : StaticEntityModel
    {
    }
}
