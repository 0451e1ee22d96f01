/*
 * A task recorded against a booking, optionally linked to one order or package. It has a type, a
 * three-state Successful flag (null, true or false) and timestamps.
 */
using System;

namespace Torvovex.Utilities.PaymentWidget.Models.BookingApi.BookingTask
{
    public class TaskGetModel
    {
        public long Id { get; set; }
        
        public long BookingId { get; set; }
        
        public long? OrderId { get; set; }
        
        public long? PackageId { get; set; }

        public long TaskId { get; set; }

        public string Type { get; set; }

        public bool? Successful { get; set; }

        public DateTime CreatedDate { get; set; }

        public DateTime? ModifiedDate { get; set; }

        public DateTime? DeletedDate { get; set; }
    }
}
