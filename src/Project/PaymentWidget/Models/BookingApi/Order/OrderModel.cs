/*
 * Descriptive order fields shared by OrderGetModel: supplier and product codes, origin and
 * destination, hotel details and an optional start and end date. Apart from the nullable Autofill
 * flag and the two dates, every value is a string, including HotelRating.
 */
using System;

namespace Torvovex.Utilities.PaymentWidget.Models.BookingApi.Order
{
    public class OrderModel
    {
        public bool? Autofill { get; set; }
        
        public string Description { get; set; }

        public string Provider { get; set; }
        
        public string SupplierTransactionId { get; set; }

        public string Code { get; set; }

        public string SupplierCode { get; set; }

        public string Origin { get; set; }

        public string Destination { get; set; }

        public string Product { get; set; }

        public string ProductType { get; set; }

        public string ProductDescription { get; set; }

        public string HotelInfo { get; set; }

        public string HotelRating { get; set; }

        public string HotelName { get; set; }

        public DateTime? StartDate { get; set; }

        public DateTime? EndDate { get; set; }

    }
}
