/*
 * Holds a single error message text, which ErrorResponseModel carries in its Error property.
 */
namespace Torvovex.Utilities.PaymentWidget.Models
{
    internal class ErrorModel
    {
        public string Message { get; set; }
    }
}
