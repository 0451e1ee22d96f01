/*
 * Carries what is needed to request an online payment: optional links to related records, the
 * amount and currency, switches and callback URLs for 3-D Secure flows, free-form option maps per
 * payment provider, and client details.
 */
using System.Collections.Generic;

namespace Torvovex.Utilities.PaymentWidget.Models.PaymentApi.Payment
{
    public class OnlinePaymentCreateModel
    {
        public long? StaffMemberId { get; set; }

        public long? BrandId { get; set; }

        public long? BookingId { get; set; }

        public long? BookingOrderId { get; set; }

        public long? MethodId { get; set; }

        public decimal Amount { get; set; }

        public string Currency { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Nullable, so leaving it unset stays distinct from an explicit false; AuthorizeOnly works
        /// the same way.
        /// </summary>
        public bool? Apply3DSecure { get; set; }

        public string WebSite { get; set; }

        public string EntryMethod { get; set; }

        public bool? AuthorizeOnly { get; set; }

        public string ChallengeCallbackUrl { get; set; }

        public string FallbackCallbackUrl { get; set; }

        /// <summary>
        /// Each provider's map holds string key/value pairs, and any of the four maps may be null.
        /// </summary>
        public Dictionary<string, string> BarclaycardOptions { get; set; }

        public Dictionary<string, string> StripeOptions { get; set; }

        public Dictionary<string, string> PayPalOptions { get; set; }

        public Dictionary<string, string> KountOptions { get; set; }

        public ClientInfoModel ClientInfo { get; set; }

        public string Note { get; set; }

        public string ThreeDSecureCallbackUrl { get; set; }

        public string ThreeDSecureFrictionlessCallbackUrl { get; set; }
    }
}
