/*
 * Model that adds no members of its own beyond StaticEntityModel.
 */
namespace Torvovex.Utilities.PaymentWidget.Models.BookingApi.SourceMedium
{
    public class SourceMediaGetModel : StaticEntityModel
    {
    }
}
