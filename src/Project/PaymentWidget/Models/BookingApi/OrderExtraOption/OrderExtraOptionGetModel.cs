/*
 * An extra option as read back, with an Id, supplier, buy, net and gross prices, and timestamps.
 * Participants are referenced by a list of ids rather than embedded objects.
 */
using System;
using System.Collections.Generic;

using Torvovex.Utilities.PaymentWidget.Models.BookingApi.Price;

namespace Torvovex.Utilities.PaymentWidget.Models.BookingApi.OrderExtraOption
{
    public class OrderExtraOptionGetModel : OrderExtraOptionModel
    {
        public long Id { get; set; }

        public PriceGetModel SupplierPrice { get; set; }

        public PriceGetModel BuyPrice { get; set; }

        public PriceGetModel NetPrice { get; set; }

        public PriceGetModel GrossPrice { get; set; }

        public DateTime CreatedDate { get; set; }

        public DateTime? ModifiedDate { get; set; }

        public List<long> ParticipantIds { get; set; }
    }
}
