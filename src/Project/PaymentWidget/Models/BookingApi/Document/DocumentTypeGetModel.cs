/*
 * Document type with no members of its own; its data comes from StaticEntityModel.
 */
namespace Torvovex.Utilities.PaymentWidget.Models.BookingApi.Document
{
    public class DocumentTypeGetModel : StaticEntityModel
    {
    }
}
