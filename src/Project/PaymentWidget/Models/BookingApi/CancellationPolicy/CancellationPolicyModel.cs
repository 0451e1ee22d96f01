/*
 * Base cancellation policy data: just a text description.
 */
namespace Torvovex.Utilities.PaymentWidget.Models.BookingApi.CancellationPolicy
{
    public class CancellationPolicyModel
    {
        public string Description { get; set; }
    }
}
