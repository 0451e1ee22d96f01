/*
 * Personal fields of a participant: names, optional date of birth, phone, title, type and note.
 */
using System;

namespace Torvovex.Utilities.PaymentWidget.Models.BookingApi.Participant
{
    public class ParticipantModel
    {
        public string FirstName { get; set; }

        public string LastName { get; set; }

        public DateTime? DateOfBirth { get; set; }

        public string PhoneNumber { get; set; }

        public string Title { get; set; }

        public string Type { get; set; }

        public string Note { get; set; }
    }
}
