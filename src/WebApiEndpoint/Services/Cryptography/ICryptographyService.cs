/*
 * Contract that turns a byte payload and a key into a URL-safe string, and turns a string and key
 * back into bytes.
 */
namespace Torvovex.Utilities.PaymentWidget.Services.Cryptography
{
    public interface ICryptographyService
    {
        string EncryptUrlSafe(string key, byte[] payload);

        byte[] DecryptUrlSafe(string key, string blob);
    }
}
