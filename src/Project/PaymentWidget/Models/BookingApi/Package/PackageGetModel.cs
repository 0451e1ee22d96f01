/*
 * A package as read back: PackageModel's name and description plus an Id, the owning BookingId and
 * net and gross prices. It has a current status transition with its id, nested orders,
 * cancellation policies, history and timestamps.
 */
using System;
using System.Collections.Generic;
using Torvovex.Utilities.PaymentWidget.Models.BookingApi.CancellationPolicy;
using Torvovex.Utilities.PaymentWidget.Models.BookingApi.Order;
using Torvovex.Utilities.PaymentWidget.Models.BookingApi.OrderHistory;
using Torvovex.Utilities.PaymentWidget.Models.BookingApi.OrderStatusTransition;
using Torvovex.Utilities.PaymentWidget.Models.BookingApi.Price;

namespace Torvovex.Utilities.PaymentWidget.Models.BookingApi.Package
{
    public class PackageGetModel : PackageModel
    {
        public long Id { get; set; }

        public long BookingId { get; set; }

        /// <summary>
        /// StatusTransitionId is always set, alongside the optional embedded StatusTransition
        /// object.
        /// </summary>
        public long StatusTransitionId { get; set; }

        public PriceGetModel NetPrice { get; set; }

        public PriceGetModel GrossPrice { get; set; }

        public OrderStatusTransitionModel StatusTransition { get; set; }

        /// <summary>
        /// Orders here are full OrderGetModel objects, each with its own PackageId pointing back to
        /// the package.
        /// </summary>
        public List<OrderGetModel> Orders { get; set; }

        public List<CancellationPolicyGetModel> CancellationPolicies { get; set; }

        public List<OrderHistoryGetModel> History { get; set; }

        public DateTime CreatedDate { get; set; }

        public DateTime? ModifiedDate { get; set; }

        public DateTime? DeletedDate { get; set; }
    }
}
