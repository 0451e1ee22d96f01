// Part of the stand-in for the company's Booking API: one booking, and its notes, as the stand-in keeps them in memory.
using System;
using System.Collections.Generic;

namespace Torvovex.Stubs.BackendApis
{
    public class StubBooking
    {
        public long Id { get; set; }

        public string Reference { get; set; }

        public long? CustomerId { get; set; }

        public long? AgentId { get; set; }

        public DateTime? BalanceDueDate { get; set; }

        public List<StubNote> Notes { get; set; }

        public DateTime CreatedDate { get; set; }
    }

    public class StubNote
    {
        public long? StaffMemberId { get; set; }

        public string Note { get; set; }

        public DateTime CreatedDate { get; set; }
    }
}
