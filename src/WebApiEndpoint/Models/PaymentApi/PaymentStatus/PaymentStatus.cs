/*
 * Payment states numbered 1 to 7, so 0 is no member. Three kinds of decline are separate values.
 */
namespace Torvovex.Utilities.PaymentWidget.Models.PaymentApi.PaymentStatus
{
    public enum PaymentStatus
    {
        Pending = 1,
        FraudCheck = 2,
        Declined = 3,
        Declined3d = 4,
        DeclinedFraudCheck = 5,
        Successful = 6,
        Failed = 7
    }
}
