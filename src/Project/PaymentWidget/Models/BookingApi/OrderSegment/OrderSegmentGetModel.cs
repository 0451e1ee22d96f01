/*
 * A flight segment as read back, adding an Id and creation, modification and deletion timestamps.
 */
using System;

namespace Torvovex.Utilities.PaymentWidget.Models.BookingApi.OrderSegment
{
    public class OrderSegmentGetModel : OrderSegmentModel
    {
        public long Id { get; set; }
        
        public DateTime CreatedDate { get; set; }

        public DateTime? ModifiedDate { get; set; }
        
        public DateTime? DeletedDate { get; set; }
    }
}
