/*
 * A participant as read back, adding an Id, an optional customer id, an identity document, an
 * email and timestamps to the personal fields.
 */
using System;

using Torvovex.Utilities.PaymentWidget.Models.BookingApi.Document;

namespace Torvovex.Utilities.PaymentWidget.Models.BookingApi.Participant
{
    public class ParticipantGetModel : ParticipantModel
    {
        public long Id { get; set; }

        public long? CustomerId { get; set; }

        public DocumentGetModel Document { get; set; }

        public string Email { get; set; }

        public DateTime CreatedDate { get; set; }

        public DateTime? ModifiedDate { get; set; }

        public DateTime? DeletedDate { get; set; }
    }
}
