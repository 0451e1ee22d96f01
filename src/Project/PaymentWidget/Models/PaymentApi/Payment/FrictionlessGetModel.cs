/*
 * Holds a payment id and the 3D Secure HTML form returned by the frictionless step.
 */
namespace Torvovex.Utilities.PaymentWidget.Models.PaymentApi.Payment
{
    public class FrictionlessGetModel
    {
        public long Id { get; set; }

        public string ThreeDSecureHtmlForm { get; set; }
    }
}
