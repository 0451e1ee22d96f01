/*
 * Collects the values a 3-D Secure callback can post back, such as challenge results, session data
 * and transaction identifiers, all as plain strings.
 */
namespace Torvovex.Utilities.PaymentWidget.Models.PaymentWidgetModels
{
    public class ThreeDSecureCallbackModel
    {
        public string PaRes { get; set; }

        public string cres { get; set; }

        public string md { get; set; }

        public string ThreeDSSessionData { get; set; }

        public string AuthenticationTransactionId { get; set; }

        public string TransactionId { get; set; }
    }
}
