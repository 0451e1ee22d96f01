/*
 * Tests widget services that need no BackendApisApp. Each run uses its own WebApplicationFactory
 * as a class fixture: one host for this class, outside the Backend collection. The tests cover the
 * URL-safe encryption round trip and its tamper checks, the make-payment form HTML, and how Map
 * turns request headers into a ClientInfoModel.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Torvovex.Utilities.PaymentWidget.Mappings;
using Torvovex.Utilities.PaymentWidget.Services.Cryptography;
using Torvovex.Utilities.PaymentWidget.Services.MakePaymentWidgwet;
using Xunit;

namespace Torvovex.Utilities.PaymentWidget.Tests
{
    public class ServiceTests : IClassFixture<WebApplicationFactory<Program>>
    {
        private readonly IServiceProvider _services;

        public ServiceTests(WebApplicationFactory<Program> widget)
        {
            // xUnit makes a new instance for each test, so each test gets a fresh scope from the
            // class's one host.
            _services = widget.Services.CreateScope().ServiceProvider;
        }

        [Fact]
        public void CryptographyRoundTripsThroughAUrlSafeBlob()
        {
            var cryptography = _services.GetRequiredService<ICryptographyService>();

            // The plaintext itself holds '/' and '+'. The blob must contain neither of those
            // standard Base64 characters and still decrypt with the same key.
            var blob = cryptography.EncryptUrlSafe("key", Encoding.UTF8.GetBytes("booking 42/+"));

            Assert.DoesNotContain('+', blob);
            Assert.DoesNotContain('/', blob);
            Assert.Equal("booking 42/+", Encoding.UTF8.GetString(cryptography.DecryptUrlSafe("key", blob)));
        }

        [Fact]
        public void CryptographyRefusesATamperedBlobAndAnEmptyPayload()
        {
            var cryptography = _services.GetRequiredService<ICryptographyService>();
            var blob = cryptography.EncryptUrlSafe("key", Encoding.UTF8.GetBytes("booking 42 paid in full by card on 2026-12-10"));
            // The blob has '.'-separated parts, and cipherStart is the first character after the
            // last '.'. Swapping that character between 'A' and 'B' always changes it.
            var cipherStart = blob.LastIndexOf('.') + 1;
            var tampered = blob[..cipherStart] + (blob[cipherStart] == 'A' ? 'B' : 'A') + blob[(cipherStart + 1)..];
            // Changes the blob's first character the same way; both changes must fail the
            // signature check, so the signature covers the start and the final part.
            var ivTampered = (blob[0] == 'A' ? 'B' : 'A') + blob[1..];

            Assert.Equal("Signature mismatch", Assert.Throws<CryptographicException>(() => cryptography.DecryptUrlSafe("key", tampered)).Message);
            Assert.Equal("Signature mismatch", Assert.Throws<CryptographicException>(() => cryptography.DecryptUrlSafe("key", ivTampered)).Message);
            // An empty payload is refused before any encryption.
            Assert.Throws<ArgumentException>(() => cryptography.EncryptUrlSafe("key", Array.Empty<byte>()));
        }

        [Fact]
        public void PaymentWidgetHtmlIsAFormPostingToTheGivenAction()
        {
            var html = _services.GetRequiredService<IMakePaymentWidgetService>().MakePaymentWidgetHtml("/payments/make");

            Assert.StartsWith("<form action=\"/payments/make\" class=\"make-payment__form\">", html);
            Assert.EndsWith("</form>", html);
            // The pattern needs a space after the tag name, so it counts only input and select
            // tags that carry attributes, 17 in all, and each must have a word-character name.
            var fields = Regex.Matches(html, "<(input|select) [^>]*>");
            Assert.Equal(17, fields.Count);
            Assert.All(fields, field => Assert.Matches(" name=\"\\w+\"", field.Value));
        }

        [Fact]
        public void ClientInfoTakesTheFirstForwardedAddressAndTheFirstLanguage()
        {
            var context = new DefaultHttpContext();
            // Of the two forwarded addresses, Map takes the first. From "en-GB,en;q=0.9" it keeps
            // the part before the first comma, "en-GB".
            context.Request.Headers["X-Forwarded-For"] = "203.0.113.5, 198.51.100.1";
            context.Request.Headers["Accept-Language"] = "en-GB,en;q=0.9";
            context.Request.Headers["User-Agent"] = "test-agent";
            // The header uses the HTTP spelling Referer, while the model property is Referrer.
            context.Request.Headers["Referer"] = "http://localhost/booking";

            // Map is an extension on HttpRequest from the Mappings namespace; it reads the headers
            // set above.
            var clientInfo = context.Request.Map();

            Assert.Equal("203.0.113.5", clientInfo.Ip);
            Assert.Equal("en-GB", clientInfo.BrowserLanguage);
            Assert.Equal("test-agent", clientInfo.UserAgent);
            Assert.Equal("http://localhost/booking", clientInfo.Referrer);
        }
    }
}
