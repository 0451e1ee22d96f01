/*
 * Identity document of a participant: its number, a document type id and the matching type object.
 */
namespace Torvovex.Utilities.PaymentWidget.Models.BookingApi.Document
{
    public class DocumentGetModel
    {
        public string DocumentNumber { get; set; }

        public long DocumentTypeId { get; set; }

        public DocumentTypeGetModel DocumentType { get; set; }
    }
}
