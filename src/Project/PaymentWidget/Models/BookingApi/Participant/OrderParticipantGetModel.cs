/*
 * Links a participant to an order, with a note, a ticket number and timestamps.
 */
using System;

namespace Torvovex.Utilities.PaymentWidget.Models.BookingApi.Participant
{
    public class OrderParticipantGetModel
    {
        public string Note { get; set; }

        public ParticipantGetModel Participant { get; set; }

        public DateTime CreatedDate { get; set; }

        public DateTime? ModifiedDate { get; set; }

        public DateTime? DeletedDate { get; set; }

        public string TicketNumber { get; set; }
    }
}
