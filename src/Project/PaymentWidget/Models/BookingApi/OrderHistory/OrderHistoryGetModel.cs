/*
 * A history entry as read back, adding an Id, an optional transition change reason and timestamps.
 */
using System;

namespace Torvovex.Utilities.PaymentWidget.Models.BookingApi.OrderHistory
{
    public class OrderHistoryGetModel : OrderHistoryModel
    {
        public long Id { get; set; }

        public TransitionChangeReasonGetModel TransitionChangeReason { get; set; }

        public DateTime CreatedDate { get; set; }

        public DateTime? ModifiedDate { get; set; }

        public DateTime? DeletedDate { get; set; }
    }
}
