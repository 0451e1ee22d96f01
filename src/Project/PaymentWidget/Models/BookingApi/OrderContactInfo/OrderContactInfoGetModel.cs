/*
 * Contact info as read back, adding country, email and creation and modification times to the base
 * address fields.
 */
using System;

namespace Torvovex.Utilities.PaymentWidget.Models.BookingApi.OrderContactInfo
{
    public class OrderContactInfoGetModel: OrderContactInfoModel
    {
        public string Country { get; set; }

        public string Email { get; set; }

        public DateTime CreatedAt { get; set; }

        public DateTime? ModifiedAt { get; set; }
    }
}
