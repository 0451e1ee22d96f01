/*
 * Note as read back, with attachment references (id and name) and a creation time.
 */
using System;
using System.Collections.Generic;

namespace Torvovex.Utilities.PaymentWidget.Models.BookingApi.Note
{
    public class BNoteGetModel : NoteModel
    {
        public List<NoteAttachmentGetModel> Attachments { get; set; }

        public DateTime CreatedDate { get; set; }
    }
}
