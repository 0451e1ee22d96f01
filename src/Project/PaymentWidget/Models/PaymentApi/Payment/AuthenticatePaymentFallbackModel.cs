/*
 * Declares no properties; the tests pass a new instance to AuthenticatePaymentFallbackAsync.
 */
namespace Torvovex.Utilities.PaymentWidget.Models.PaymentApi.Payment
{
    public class AuthenticatePaymentFallbackModel
    {
    }
}
