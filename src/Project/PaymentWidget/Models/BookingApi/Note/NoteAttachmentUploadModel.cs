/*
 * Attachment sent with a new note: a name and its data held as a string.
 */
namespace Torvovex.Utilities.PaymentWidget.Models.BookingApi.Note
{
    public class NoteAttachmentUploadModel
    {
        public string Name { get; set; }

        public string Data { get; set; }
    }
}
