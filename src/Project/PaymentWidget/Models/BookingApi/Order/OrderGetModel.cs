/*
 * An order as read back. It extends OrderModel's descriptive fields with ids, four prices, an
 * import flag and notes. It also holds the order type, its current status transition, and lists of
 * participants, cancellation policies, history, flight segments, activities, flight taxes, extra
 * options and hotel rooms, plus one contact info record.
 */
using System;
using System.Collections.Generic;

using Torvovex.Utilities.PaymentWidget.Models.BookingApi.Activity;
using Torvovex.Utilities.PaymentWidget.Models.BookingApi.CancellationPolicy;
using Torvovex.Utilities.PaymentWidget.Models.BookingApi.FlightTax;
using Torvovex.Utilities.PaymentWidget.Models.BookingApi.OrderContactInfo;
using Torvovex.Utilities.PaymentWidget.Models.BookingApi.OrderExtraOption;
using Torvovex.Utilities.PaymentWidget.Models.BookingApi.OrderHistory;
using Torvovex.Utilities.PaymentWidget.Models.BookingApi.OrderHotelRoom;
using Torvovex.Utilities.PaymentWidget.Models.BookingApi.OrderSegment;
using Torvovex.Utilities.PaymentWidget.Models.BookingApi.OrderStatusTransition;
using Torvovex.Utilities.PaymentWidget.Models.BookingApi.OrderType;
using Torvovex.Utilities.PaymentWidget.Models.BookingApi.Participant;
using Torvovex.Utilities.PaymentWidget.Models.BookingApi.Price;

namespace Torvovex.Utilities.PaymentWidget.Models.BookingApi.Order
{
    public class OrderGetModel : OrderModel
    {
        public long Id { get; set; }

        public long BookingId { get; set; }
        
        /// <summary>
        /// PackageId is nullable, so an order need not belong to a package; BookingId is always
        /// set.
        /// </summary>
        public long? PackageId { get; set; }

        /// <summary>
        /// TypeId and StatusTransitionId are plain ids alongside the Type and StatusTransition
        /// objects, so an order can carry the id without the embedded object.
        /// </summary>
        public long TypeId { get; set; }

        public long StatusTransitionId { get; set; }

        public string GdsCode { get; set; }

        /// <summary>
        /// Supplier, buy, gross and net prices each use PriceGetModel, as on cancellation policies
        /// and extra options.
        /// </summary>
        public PriceGetModel SupplierPrice { get; set; }

        public PriceGetModel BuyPrice { get; set; }

        public PriceGetModel GrossPrice { get; set; }

        public PriceGetModel NetPrice { get; set; }
        
        public bool? IsImported { get; set; }

        public List<Note.BNoteGetModel> Notes { get; set; }
        public OrderTypeGetModel Type { get; set; }

        public OrderStatusTransitionModel StatusTransition { get; set; }

        public List<OrderParticipantGetModel> Participants { get; set; }

        public List<CancellationPolicyGetModel> CancellationPolicies { get; set; }

        public List<OrderHistoryGetModel> History { get; set; }

        public List<OrderSegmentGetModel> Segments { get; set; }

        public List<ActivityModel> Activities { get; set; }

        /// <summary>
        /// Flight taxes reuse FlightTaxModel, whose prices are PriceCreateUpdateModel rather than
        /// PriceGetModel.
        /// </summary>
        public List<FlightTaxModel> FlightTaxes { get; set; }

        public List<OrderExtraOptionGetModel> ExtraOptions { get; set; }

        public OrderContactInfoGetModel OrderContactInfo { get; set; }

        public List<OrderHotelRoomGetModel> HotelRooms { get; set; }

        /// <summary>
        /// CreatedDate is always present; modification and deletion dates are nullable.
        /// </summary>
        public DateTime CreatedDate { get; set; }

        public DateTime? ModifiedDate { get; set; }

        public DateTime? DeletedDate { get; set; }
    }
}
