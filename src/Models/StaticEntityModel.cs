/*
 * Plain data shape with a numeric Id plus Code, Name and Description strings, and no behaviour.
 */
namespace Torvovex.Utilities.PaymentWidget.Models
{
    public class StaticEntityModel
    {
        public long Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
