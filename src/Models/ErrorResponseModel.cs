/*
 * Pairs the Data payload of type T, inherited from ResponseModel, with an ErrorModel message in
 * Error.
 */
namespace Torvovex.Utilities.PaymentWidget.Models
{
    internal class ErrorResponseModel<T> : ResponseModel<T>
    {
        public ErrorModel Error { get; set; }
    }
}
