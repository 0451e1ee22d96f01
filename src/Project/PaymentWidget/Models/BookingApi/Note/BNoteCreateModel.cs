/*
 * Note supplied when a booking is created, plus attachments to upload.
 */
using System.Collections.Generic;

namespace Torvovex.Utilities.PaymentWidget.Models.BookingApi.Note
{
    public class BNoteCreateModel : NoteModel
    {
        public List<NoteAttachmentUploadModel> Attachments { get; set; }
    }
}
