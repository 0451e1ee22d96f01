/*
 * Room type and board type of a hotel room, both plain strings.
 */
using System;

namespace Torvovex.Utilities.PaymentWidget.Models.BookingApi.OrderHotelRoom
{
    public class OrderHotelRoomModel
    {
        public string Type { get; set; }

        public string BoardType { get; set; }
    }
}
