/*
 * Holds a single string in TestValue, with no other members or logic.
 */
namespace Torvovex.Utilities.PaymentWidget.Models.Test
{
    public class TestModel
    {
        public string TestValue { get; set; }
    }
}
