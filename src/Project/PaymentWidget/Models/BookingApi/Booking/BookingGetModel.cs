/*
 * A booking as read back. It holds a non-null Id, a Reference, and optional ids for the customer
 * and agent, each alongside the full customer or agent object. It also has a selling currency,
 * source and marketing media, nullable money totals, external supplier references, and lists of
 * notes, packages, orders and tasks.
 */
using System;
using System.Collections.Generic;
using Torvovex.Utilities.PaymentWidget.Models.BookingApi.BookingTask;
using Torvovex.Utilities.PaymentWidget.Models.BookingApi.MarketingMedium;
using Torvovex.Utilities.PaymentWidget.Models.BookingApi.Note;
using Torvovex.Utilities.PaymentWidget.Models.BookingApi.Order;
using Torvovex.Utilities.PaymentWidget.Models.BookingApi.Package;
using Torvovex.Utilities.PaymentWidget.Models.BookingApi.SourceMedium;
using Torvovex.Utilities.PaymentWidget.Models.ClientApi.Agent;
using Torvovex.Utilities.PaymentWidget.Models.ClientApi.Customer;

namespace Torvovex.Utilities.PaymentWidget.Models.BookingApi.Booking
{
    public class BookingGetModel
    {
        public long Id { get; set; }

        public string Reference { get; set; }
        
        public long? CustomerId { get; set; }

        public CustomerGetModel Customer { get; set; }

        public long? AgentId { get; set; }

        public AgentGetModel Agent { get; set; }

        public long? BrandId { get; set; }

        public long? StaffMemberId { get; set; }

        public string SellingCurrency { get; set; }

        public SourceMediaGetModel SourceMedia { get; set; }

        public MarketingMediumGetModel MarketingMedia { get; set; }

        /// <summary>
        /// Balance and both price totals are nullable decimals, so they can be absent rather than
        /// zero.
        /// </summary>
        public decimal? Balance { get; set; }

        public decimal? TotalGrossPrice { get; set; }

        public decimal? TotalPrice { get; set; }

        public string ExternalSupplierName { get; set; }

        public string ExternalBookingReference { get; set; }
        
        public List<BNoteGetModel> Notes { get; set; }

        /// <summary>
        /// Packages carry their own Orders list as well, so orders can be reached both here and
        /// through each package.
        /// </summary>
        public List<PackageGetModel> Packages { get; set; }

        public List<OrderGetModel> Orders { get; set; }

        public List<TaskGetModel> Tasks { get; set; }

        public DateTime? BalanceDueDate { get; set; }

        public DateTime? ExportPenguinDate { get; set; }

        /// <summary>
        /// CreatedDate is always present, while the modified, deleted and export dates are nullable
        /// and can be unset.
        /// </summary>
        public DateTime CreatedDate { get; set; }

        public DateTime? ModifiedDate { get; set; }

        public DateTime? DeletedDate { get; set; }
    }
}
