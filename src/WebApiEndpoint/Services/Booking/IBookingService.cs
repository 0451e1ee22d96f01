/*
 * Contract for creating and reading bookings. Both methods return BookingGetModel, so a newly
 * created booking comes back in the same shape as a fetched one.
 */
using System.Threading.Tasks;
using Torvovex.Utilities.PaymentWidget.Models.BookingApi.Booking;

namespace Torvovex.Utilities.PaymentWidget.Services.Booking
{
    public interface IBookingService
    {
        Task<BookingGetModel> CreateBookingAsync(BookingCreateModel bookingCreateModel);
        /// <summary>
        /// Each include flag defaults to null, which leaves that section's inclusion to the
        /// implementation.
        /// </summary>
        Task<BookingGetModel> GetBookingAsync(long id, bool? includePackages = null, bool? includeOrders = null, bool? includeHistory = null, bool? includeBalance = null, bool? includeSegments = null, bool? includeTasks = null, bool? includeTotalPrice = null);
    }
}
