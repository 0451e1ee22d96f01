/*
 * Reference to a stored note attachment by id and name.
 */
namespace Torvovex.Utilities.PaymentWidget.Models.BookingApi.Note
{
    public class NoteAttachmentGetModel
    {
        public long Id { get; set; }

        public string Name { get; set; }
    }
}
