/*
 * Holds a customer's numeric identifier together with first and last names.
 */
namespace Torvovex.Utilities.PaymentWidget.Models.ClientApi.Customer
{
    public class CustomerGetModel
    {
        public long Id { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }
    }
}
