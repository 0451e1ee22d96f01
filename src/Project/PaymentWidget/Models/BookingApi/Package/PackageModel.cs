/*
 * Name and description of a package.
 */
namespace Torvovex.Utilities.PaymentWidget.Models.BookingApi.Package
{
    public class PackageModel
    {
        public string Name { get; set; }

        public string Description { get; set; }
    }
}
