/*
 * Carries a transaction identifier, a payment identifier and two free-text strings for a
 * frictionless 3-D Secure step.
 */
namespace Torvovex.Utilities.PaymentWidget.Models.PaymentWidgetModels
{
    public class ThreeDSecureFrictionlessModel
    {
        public string TransactionId { get; set; }

        public long PaymentId { get; set; }

        public string DebugTag { get; set; }

        public string PData { get; set; }
    }
}
