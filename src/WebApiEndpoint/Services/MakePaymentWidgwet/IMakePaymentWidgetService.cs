/*
 * Contract that produces widget HTML. The action argument defaults to "/Home/Subscribe" when it is
 * omitted.
 */
namespace Torvovex.Utilities.PaymentWidget.Services.MakePaymentWidgwet
{
    public interface IMakePaymentWidgetService
    {
        string MakePaymentWidgetHtml(string action = "/Home/Subscribe");
    }
}
