/*
 * Pairs a payment identifier with a 3-D Secure HTML form and a URL.
 */
namespace Torvovex.Utilities.PaymentWidget.Models.PaymentWidgetModels
{
    public class FrictionlessClientModel
    {
        public long PaymentId { get; set; }

        public string ThreeDSecureHtmlForm { get; set; }

        public string Url { get; set; }
    }
}
