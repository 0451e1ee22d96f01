/*
 * Reads the client service's credentials, base address and the customer and agent lookup paths
 * from configuration when constructed, copying each value into a settable string property.
 */
namespace Torvovex.Utilities.PaymentWidget.Configurations
{
    class ClientServiceUrls : ConfigGetter
    {
        public string APIUsername { get; set; }
        public string APIPassword { get; set; }
        public string Base { get; set; }

        public string GetAgent { get; set; }
        public string GetCustomer { get; set; }

        public ClientServiceUrls()
        {
            Configuration = ConfigurationHelper.GetConfiguration();

            APIUsername = Configuration["Urls:ClientAPI:Credentials:Username"];
            APIPassword = Configuration["Urls:ClientAPI:Credentials:Password"];
            Base = Configuration["Urls:ClientAPI:Base"];

            // Each key that is absent leaves its property null, since no default is supplied.
            GetCustomer = Configuration["Urls:ClientAPI:Customer:Get"];
            GetAgent = Configuration["Urls:ClientAPI:Agent:Get"];
        }
    }
}
