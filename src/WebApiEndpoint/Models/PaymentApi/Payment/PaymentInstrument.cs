/*
 * Payment instruments numbered from 0, so the default is Cash. The wallet numbers differ from
 * those in DigitalWallet.
 */
namespace Torvovex.Utilities.PaymentWidget.Models.PaymentApi.Payment
{
    public enum PaymentInstrument
    { 
        Cash = 0, 
        Check = 1,
        Card = 2,
        BankTransfer = 3,
        ApplePay = 4,
        GooglePay = 5
    }
}
