/*
 * Adds no members, so it carries only the inherited Data payload of type T.
 */
namespace Torvovex.Utilities.PaymentWidget.Models
{
    public class SuccessResponseModel<T> : ResponseModel<T>
    {
    }
}
