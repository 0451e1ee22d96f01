/*
 * Abstract base that gives the success and error wrappers one Data property of type T.
 */
namespace Torvovex.Utilities.PaymentWidget.Models
{
    public abstract class ResponseModel<T>
    {
        public T Data { get; set; }
    }
}
