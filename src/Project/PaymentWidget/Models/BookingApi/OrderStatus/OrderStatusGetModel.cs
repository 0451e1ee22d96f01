/*
 * Order status with the list of transitions available from it.
 */
using System.Collections.Generic;
using Torvovex.Utilities.PaymentWidget.Models.BookingApi.OrderTransition;

namespace Torvovex.Utilities.PaymentWidget.Models.BookingApi.OrderStatus
{
    public class OrderStatusGetModel : StaticEntityModel
    {
        public List<OrderTransitionModel> Transitions { get; set; }
    }
}
