/*
 * Data sent to create a booking. Every link is an optional id: customer, agent, brand, source
 * medium, marketing medium and staff member. It also carries an optional balance due date and one
 * initial note, which may have attachments.
 */
using System;
using Torvovex.Utilities.PaymentWidget.Models.BookingApi.Note;
using Torvovex.Utilities.PaymentWidget.Models.ClientApi.Agent;
using Torvovex.Utilities.PaymentWidget.Models.ClientApi.Customer;

namespace Torvovex.Utilities.PaymentWidget.Models.BookingApi.Booking
{
    public class BookingCreateModel
    {
        public long? CustomerId { get; set; }

        public long? AgentId { get; set; }

        public long? BrandId { get; set; }

        public long? SourceMediaId { get; set; }

        public long? MarketingMediaId { get; set; }

        public long? StaffMemberId { get; set; }

        public DateTime? BalanceDueDate { get; set; }

        public BNoteCreateModel Note { get; set; }
    }
}
