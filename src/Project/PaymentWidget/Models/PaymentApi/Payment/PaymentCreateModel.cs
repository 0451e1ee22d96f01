/*
 * Describes a payment to create, keyed by a transaction identifier string, with amount, currency
 * and nullable identifiers for booking, order, staff member, transaction type, type, method and
 * status.
 */
namespace Torvovex.Utilities.PaymentWidget.Models.PaymentApi.Payment
{
    public class PaymentCreateModel
    {
        public string TransactionId { get; set; }

        public long? StaffMemberId { get; set; }

        public long? BookingId { get; set; }

        public decimal Amount { get; set; }

        public string Currency { get; set; }

        public long? BookingOrderId { get; set; }

        public long? TransactionTypeId { get; set; }

        public long? TypeId { get; set; }

        public long? MethodId { get; set; }

        public long? StatusId { get; set; }
    }
}
