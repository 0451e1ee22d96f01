/*
 * Widget settings for callback URLs, website paths and storage lifetimes.
 */
namespace Torvovex.Utilities.PaymentWidget.Configurations
{
    public class PaymentWidgetSettings
    {
        public string ThreeDSecureCallBackPostUrl { get; set; }
        public string ThreeDSecureCallBackUrl { get; set; }
        public string WebsiteUrl { get; set; }
        public string PaymentResultPath { get; set; }
        /// <summary>
        /// These are nullable, so an unset value stays distinct from false or zero, and users must
        /// pick their own default.
        /// </summary>
        public bool? SkipThreeDSecureRedirectionConfirmation { get; set; }
        public int? CacheStorageSeconds { get; set; }
        public int? CookieStorageSeconds { get; set; }
    }
}
