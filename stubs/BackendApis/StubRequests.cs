// Part of the stand-in for the company's Payment and Booking APIs: the request bodies it reads, as the widget sends them.
using System;
using System.Collections.Generic;

namespace Torvovex.Stubs.BackendApis
{
    public class PaymentRequest
    {
        public string TransactionId { get; set; }

        public long? StatusId { get; set; }

        public long? BookingId { get; set; }

        public decimal Amount { get; set; }

        public string Currency { get; set; }

        public bool? Apply3DSecure { get; set; }

        public Dictionary<string, string> StripeOptions { get; set; }

        public string ThreeDSecureCallbackUrl { get; set; }
    }

    public class AuthenticationRequest
    {
        public string PaRes { get; set; }

        public string CRes { get; set; }

        public string TransactionId { get; set; }

        public string PData { get; set; }
    }

    public class BookingRequest
    {
        public long? CustomerId { get; set; }

        public long? AgentId { get; set; }

        public DateTime? BalanceDueDate { get; set; }

        public StubNote Note { get; set; }
    }
}
