// Part of the stand-in for the company's Payment API: the request bodies it reads, as the widget sends them.
using System.Collections.Generic;

namespace Torvovex.Stubs.BackendApis
{
    public class PaymentRequest
    {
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
}
