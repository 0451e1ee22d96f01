/*
 * Current state of an order or package: an Id, the status reached, the transition that led there,
 * and notes recorded with it.
 */
using System.Collections.Generic;
using Torvovex.Utilities.PaymentWidget.Models.BookingApi.Note;
using Torvovex.Utilities.PaymentWidget.Models.BookingApi.OrderStatus;
using Torvovex.Utilities.PaymentWidget.Models.BookingApi.OrderTransition;

namespace Torvovex.Utilities.PaymentWidget.Models.BookingApi.OrderStatusTransition
{
    public class OrderStatusTransitionModel
    {
        public long Id { get; set; }

        public OrderStatusModel Status { get; set; }
        public OrderTransitionModel Transition { get; set; }

        public List<BNoteGetModel> Notes { get; set; }
    }
}
