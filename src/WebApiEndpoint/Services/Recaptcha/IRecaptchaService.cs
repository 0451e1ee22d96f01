/*
 * Contract that takes a token and a secret key on each call and returns a SignupResponse
 * asynchronously.
 */
using System.Threading.Tasks;
using Torvovex.Utilities.PaymentWidget.Models.Recaptcha;

namespace Torvovex.Utilities.PaymentWidget.Services.Recaptcha
{
    public interface IRecaptchaService
    {
        Task<SignupResponse> Signup(string token, string secretKey);
    }
}
