/*
 * Contract that starts a payment session from a PaymentGetModel and returns the current session as
 * a PaymentSessionDto, synchronously.
 */
using Torvovex.Utilities.PaymentWidget.Models.PaymentApi.Payment;

namespace Torvovex.Utilities.PaymentWidget.Services.Session
{
    public interface IPaymentSessionService
    {
        void InitPaymentSession(PaymentGetModel paymentGetModel);
        PaymentSessionDto GetCurrentPaymentSession();
    }
}
