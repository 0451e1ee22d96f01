/*
 * Carries details of the calling request; Map fills Ip and BrowserLanguage from the first
 * X-Forwarded-For and first Accept-Language entries.
 */
namespace Torvovex.Utilities.PaymentWidget.Models.PaymentApi.Payment
{
    public class ClientInfoModel
    {
        public string Ip { get; set; }

        public string UserAgent { get; set; }

        public string Referrer { get; set; }

        public string ContentType { get; set; }

        public string BrowserLanguage { get; set; }
    }
}
