/*
 * Holds the challenge form HTML and whether the page submits it by script.
 */
namespace Torvovex.Utilities.PaymentWidget.Models.PaymentWidgetModels
{
    public class ThreeDSecureModel
    {
        public bool AutoSubmit { get; set; }

        public string HtmlForm { get; set; }
    }
}
