/*
 * Holds values posted back from 3D Secure authentication: the PaRes or CRes answer, transaction
 * ids, and PData, which the frictionless step reads.
 */
namespace Torvovex.Utilities.PaymentWidget.Models.PaymentApi.Payment
{
    public class ThreeDSecureAuthenticationModel
    {
        public string PaRes { get; set; }

        public string CRes { get; set; }

        public string TransactionId { get; set; }

        public string AuthenticationTransactionId { get; set; }

        public string PData { get; set; }
    }
}
