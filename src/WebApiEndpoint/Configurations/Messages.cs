/*
 * Loads the error texts for the booking and payment services from configuration when constructed,
 * with a built-in fallback text for each one.
 */
namespace Torvovex.Utilities.PaymentWidget.Configurations
{
    class Messages : ConfigGetter
    {
        public string UnexpectedExceptionErrorMessageBooking { get; set; }
        public string BadRequestExceptionErrorMessageBooking { get; set; }

        public string UnexpectedExceptionErrorMessagePayment { get; set; }
        public string BadRequestExceptionErrorMessagePayment { get; set; }

        public Messages()
        {
            Configuration = ConfigurationHelper.GetConfiguration();

            // The fallback applies only when the key is missing, because the configuration indexer
            // returns null then. The Unexpected and BadRequest fallbacks differ in wording.
            UnexpectedExceptionErrorMessageBooking = Configuration["Urls:BookingAPI:Messages:UnexpectedExceptionErrorMessage"] ?? "Unexpected error occured!";
            BadRequestExceptionErrorMessageBooking = Configuration["Urls:BookingAPI:Messages:BadRequestExceptionErrorMessage"] ?? "Unknown error occured!";

            // Payment messages are read from keys under Urls:PaymentAPI, which mirror the booking
            // keys above.
            UnexpectedExceptionErrorMessagePayment = Configuration["Urls:PaymentAPI:Messages:UnexpectedExceptionErrorMessage"] ?? "Unexpected error occured!";
            BadRequestExceptionErrorMessagePayment = Configuration["Urls:PaymentAPI:Messages:BadRequestExceptionErrorMessage"] ?? "Unknown error occured!";
        }
    }
}
