// Part of the stand-in for the company's Payment API: one payment as the stand-in keeps it in memory.
using System.Text.Json.Serialization;

namespace Torvovex.Stubs.BackendApis
{
    public class StubPayment
    {
        public long Id { get; set; }

        public long StatusId { get; set; }

        public string TransactionId { get; set; }

        public long? BookingId { get; set; }

        public decimal Amount { get; set; }

        public string Currency { get; set; }

        public string ThreeDSecureCallbackUrl { get; set; }

        public string ThreeDSecureRedirectionUrl { get; set; }

        public string ThreeDSecureHtmlForm { get; set; }

        [JsonIgnore]
        public string Token { get; set; }
    }
}
