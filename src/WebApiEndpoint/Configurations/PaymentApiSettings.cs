/*
 * Plain settings classes for the payment API's base address, credentials and endpoint paths. They
 * hold no loading code, so whoever creates them must fill in the values.
 */
namespace Torvovex.Utilities.PaymentWidget.Configurations.PaymentApi
{
    /// <summary>
    /// Root object whose Credentials, OnlinePayments and Payments members stay null unless they are
    /// set.
    /// </summary>
    public class PaymentApiSettings
    {
        public string Base {get; set;}
        public Credentials Credentials {get; set;}
        public OnlinePayments OnlinePayments {get; set;}
        public Payments Payments {get; set;}
    }

    public class Credentials
    {
        public string Username {get; set;}
        public string Password {get; set;}
    }

    public class OnlinePayments
    {
        public string Crud {get; set;}
        public string EntryMethod {get; set;}
        public string Challenge {get; set;}
        public string Fallback {get; set;}
        public string Authentication3dSecure {get; set;}
    }

    public class Payments
    {
        public string GetByBookingId {get; set;}
        public string GetById {get; set;}
    }
}
