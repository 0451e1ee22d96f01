/*
 * Holds a returned payment's identifier, status and transaction identifier, plus a 3-D Secure
 * redirection URL and HTML form.
 */
namespace Torvovex.Utilities.PaymentWidget.Models.PaymentApi.Payment
{
    public class PaymentGetModel
    {
        public long Id { get; set; }

        public long StatusId { get; set; }

        public string TransactionId { get; set; }

        public string ThreeDSecureRedirectionUrl { get; set; }

        public string ThreeDSecureHtmlForm { get; set; }
    }
}
