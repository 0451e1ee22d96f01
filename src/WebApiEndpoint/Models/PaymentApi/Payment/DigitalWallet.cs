/*
 * Wallet kinds numbered from 0, so the default value is GooglePay.
 */
namespace Torvovex.Utilities.PaymentWidget.Models.PaymentApi.Payment
{
    public enum DigitalWallet
    {
        GooglePay = 0,
        ApplePay = 1,
        ApplePayMerchantDecryption = 2
    }
}
