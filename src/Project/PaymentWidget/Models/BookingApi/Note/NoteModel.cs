/*
 * Fields shared by every note: optional staff member id and the note text.
 */
namespace Torvovex.Utilities.PaymentWidget.Models.BookingApi.Note
{
    public class NoteModel
    {
        public long? StaffMemberId { get; set; }

        public string Note { get; set; }
    }
}
