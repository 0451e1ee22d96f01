/*
 * Reads the booking service's credentials, base address and CRUD path from configuration in the
 * constructor, so an instance keeps the values present when it was built.
 */
namespace Torvovex.Utilities.PaymentWidget.Configurations
{
    class BookingServiceUrls : ConfigGetter
    {
        public string APIUsername { get; set; }
        public string APIPassword { get; set; }
        public string Base { get; set; }

        public string Crud { get; set; }

        public BookingServiceUrls()
        {
            Configuration = ConfigurationHelper.GetConfiguration();

            // A missing key leaves the property null, because no fallback is given here.
            APIUsername = Configuration["Urls:BookingAPI:Credentials:Username"];
            APIPassword = Configuration["Urls:BookingAPI:Credentials:Password"];
            Base = Configuration["Urls:BookingAPI:Base"];

            Crud = Configuration["Urls:BookingAPI:Bookings:Crud"];
        }
    }
}
