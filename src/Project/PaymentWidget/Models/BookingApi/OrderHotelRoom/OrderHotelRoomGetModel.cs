/*
 * Hotel room on an order, with an Id and the ids of the participants in it.
 */
using System.Collections.Generic;

namespace Torvovex.Utilities.PaymentWidget.Models.BookingApi.OrderHotelRoom
{
    public class OrderHotelRoomGetModel : OrderHotelRoomModel
    {
        public long Id { get; set; }

        public List<long> ParticipantIds { get; set; }
    }
}
