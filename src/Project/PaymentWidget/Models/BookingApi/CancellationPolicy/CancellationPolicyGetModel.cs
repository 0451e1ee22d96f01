/*
 * A cancellation policy as read back, adding to the inherited Description an Id and an optional
 * link to a package or a booking order. It also holds an integer Period and supplier, buy, net and
 * gross prices as PriceGetModel, with creation, modification and deletion timestamps.
 */
using System;

using Torvovex.Utilities.PaymentWidget.Models.BookingApi.Price;

namespace Torvovex.Utilities.PaymentWidget.Models.BookingApi.CancellationPolicy
{
    public class CancellationPolicyGetModel : CancellationPolicyModel
    {
        public long Id { get; set; }
        
        public long? PackageId { get; set; }

        public long? BookingOrderId { get; set; }

        public int Period { get; set; }

        public PriceGetModel SupplierPrice { get; set; }

        public PriceGetModel BuyPrice { get; set; }

        public PriceGetModel NetPrice { get; set; }

        public PriceGetModel GrossPrice { get; set; }

        public DateTime CreatedDate { get; set; }

        public DateTime? ModifiedDate { get; set; }

        public DateTime? DeletedDate { get; set; }
    }
}
