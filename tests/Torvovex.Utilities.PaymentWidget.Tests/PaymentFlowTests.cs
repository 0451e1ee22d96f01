/*
 * Drives the widget over HTTP against the shared Backend. A test creates a payment through POST
 * /payments/3d-secure-redirection, then posts to the widget's callback routes as the card issuer's
 * page would. It then checks the redirect the widget answers with and the status BackendApisApp
 * ends up holding: 1 Pending, 4 Declined3d or 6 Successful. The client keeps cookies, so a
 * ThreeDSSessionData cookie set at creation goes with later callbacks from the same client. The
 * private constructor builds a second instance over a reconfigured factory for tests that need
 * other logging or settings. Logs are shared across the collection, so log assertions use
 * Contains.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Newtonsoft.Json.Linq;
using Torvovex.Utilities.PaymentWidget.Exceptions;
using Xunit;

namespace Torvovex.Utilities.PaymentWidget.Tests
{
    [Collection(nameof(Backend))]
    public class PaymentFlowTests
    {
        /// <summary>
        /// After a callback the widget redirects here, and the payment id is appended to trId.
        /// </summary>
        private const string ResultUrl = "http://localhost:8080/payment/result?trId=";
        private readonly Backend _backend;
        private readonly HttpClient _client;

        public PaymentFlowTests(Backend backend) : this(backend, backend.Widget)
        {
        }

        private PaymentFlowTests(Backend backend, WebApplicationFactory<Program> widget)
        {
            _backend = backend;
            // With auto-redirect off, the 302 replies come back as they are and Location can be
            // read. Cookie handling stays on by default.
            _client = widget.CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });
            // Sent with every request; ServiceTests shows the widget taking the first forwarded
            // address as the client Ip.
            _client.DefaultRequestHeaders.Add("X-Forwarded-For", "203.0.113.5");
        }

        /// <summary>
        /// Starts from Amount 25.50 GBP for booking 7. Each given pair replaces or adds a form key;
        /// for example ("Amount", "0") replaces 25.50.
        /// </summary>
        private Task<HttpResponseMessage> CreateAsync(params (string Key, string Value)[] fields)
        {
            var form = new Dictionary<string, string> { ["Amount"] = "25.50", ["Currency"] = "GBP", ["BookingId"] = "7" };
            foreach (var (key, value) in fields)
                form[key] = value;
            return _client.PostAsync("/payments/3d-secure-redirection", new FormUrlEncodedContent(form));
        }

        /// <summary>
        /// Scrapes MD (the transaction id) and PaRes (the one-time token) from the challenge form.
        /// A failed match gives an empty string rather than throwing, which is why callers assert
        /// NotEmpty.
        /// </summary>
        private async Task<(string Md, string PaRes)> CreateWithHtmlFormAsync()
        {
            var page = await CreatePageAsync();
            return (Regex.Match(page, "name=\"MD\" value=\"(\\w+)\"").Groups[1].Value, Regex.Match(page, "name=\"PaRes\" value=\"(\\w+)\"").Groups[1].Value);
        }

        private async Task<string> CreatePageAsync()
        {
            // Apply3DSecure without StripeOptions makes BackendApisApp return an HTML form, and
            // the given callback URL becomes its action.
            return await (await CreateAsync(("Apply3DSecure", "true"), ("ThreeDSecureCallbackUrl", "http://localhost/payments/3d-secure-post"))).Content.ReadAsStringAsync();
        }

        private Task<HttpResponseMessage> PostCallbackAsync(params (string Key, string Value)[] fields) => PostCallbackAsync(_client, fields);

        /// <summary>
        /// The static overload lets a test post with a client other than _client, such as one
        /// without cookies.
        /// </summary>
        private static Task<HttpResponseMessage> PostCallbackAsync(HttpClient client, params (string Key, string Value)[] fields)
        {
            return client.PostAsync("/payments/3d-secure-post",
                new FormUrlEncodedContent(fields.Select(f => new KeyValuePair<string, string>(f.Key, f.Value))));
        }

        [Fact]
        public async Task HtmlFormPaymentShowsTheFormAndItsPostCallbackSucceeds()
        {
            var (md, paRes) = await CreateWithHtmlFormAsync();
            Assert.NotEmpty(paRes);

            // Posts the scraped values as the form would submit them; BackendApisApp marks the
            // payment 6 only if PaRes matches the token it issued.
            var response = await PostCallbackAsync(("MD", md), ("PaRes", paRes));

            var payment = await _backend.StandInPaymentAsync(md);
            Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);
            Assert.Equal(ResultUrl + payment["id"], response.Headers.Location.ToString());
            Assert.Equal(6, (int)payment["statusId"]);
            // The widget logs the raw body with a "Request Body:" prefix, so the token shows up in
            // the log.
            Assert.Contains(_backend.Logs.Entries, e => e.Message.StartsWith("Request Body:") && e.Message.Contains(paRes));
        }

        [Fact]
        public async Task PostCallbackStillAuthenticatesWhenLoggingTheBodyFails()
        {
            // The derived factory keeps the shared factory's Production environment and LogSink
            // and adds FailingBodyLog. Only body logging then throws, and the test checks that the
            // callback still redirects and the payment still reaches 6.
            var failingLog = new PaymentFlowTests(_backend, _backend.Widget.WithWebHostBuilder(builder => builder.ConfigureLogging(logging => logging.AddProvider(new FailingBodyLog()))));
            var (md, paRes) = await failingLog.CreateWithHtmlFormAsync();

            var response = await failingLog.PostCallbackAsync(("MD", md), ("PaRes", paRes));

            Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);
            Assert.Equal(6, (int)(await _backend.StandInPaymentAsync(md))["statusId"]);
        }

        /// <summary>A log that fails on every write of the request body, as a full disk would.</summary>
        private sealed class FailingBodyLog : ILoggerProvider, ILogger
        {
            /// <summary>
            /// Only loggers for categories ending in LogRequestBodyAttribute throw; every other
            /// category gets a logger that does nothing.
            /// </summary>
            public ILogger CreateLogger(string categoryName) => categoryName.EndsWith("LogRequestBodyAttribute") ? this : NullLogger.Instance;

            public IDisposable BeginScope<TState>(TState state) => null;

            public bool IsEnabled(LogLevel logLevel) => true;

            public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
                => throw new IOException("No space left on device");

            public void Dispose()
            {
            }
        }

        [Fact]
        public async Task HtmlFormIsSubmittedByScriptOnlyWhenConfirmationIsSkipped()
        {
            // Sets PaymentWidgetSettings:SkipThreeDSecureRedirectionConfirmation to true in a
            // derived factory only; the shared widget keeps its default.
            var skipping = new PaymentFlowTests(_backend, _backend.Widget.WithWebHostBuilder(builder => builder.ConfigureAppConfiguration((_, config) =>
                config.AddInMemoryCollection(new Dictionary<string, string> { ["PaymentWidgetSettings:SkipThreeDSecureRedirectionConfirmation"] = "true" }))));

            // By default the page holds only the form and waits for a button press. With the
            // setting on, the page submits the form by script.
            Assert.DoesNotContain("<script>", await CreatePageAsync());
            Assert.Contains("<script>document.forms[0].submit();</script>", await skipping.CreatePageAsync());
        }

        [Fact]
        public async Task PostCallbackDeclinesAWrongPaResFallsBackToTheCookieAndRefusesMissingSessionData()
        {
            // Lowercase "md" still reaches the right payment. The wrong PaRes matches neither
            // PaRes nor CRes against the token, so BackendApisApp sets 4.
            var (md, _) = await CreateWithHtmlFormAsync();
            var declined = await PostCallbackAsync(("md", md), ("PaRes", "wrong"));
            // This second creation replaces the ThreeDSSessionData cookie in _client, so the
            // cookie now names cookieMd, not md.
            var (cookieMd, cookiePaRes) = await CreateWithHtmlFormAsync();
            // No MD is posted, so the widget takes the transaction id from the cookie. The token
            // goes in "cres", which BackendApisApp accepts the same way as PaRes.
            var restored = await PostCallbackAsync(("cres", cookiePaRes));

            Assert.Equal(HttpStatusCode.Redirect, declined.StatusCode);
            Assert.Equal(4, (int)(await _backend.StandInPaymentAsync(md))["statusId"]);
            Assert.Equal(HttpStatusCode.Redirect, restored.StatusCode);
            Assert.Equal(6, (int)(await _backend.StandInPaymentAsync(cookieMd))["statusId"]);
            // With cookies off and no MD posted, the widget has no session data at all. In the
            // test host the server's InvalidOperationException surfaces from the client call.
            var withoutCookie = _backend.Widget.CreateClient(new WebApplicationFactoryClientOptions { HandleCookies = false });
            await Assert.ThrowsAsync<InvalidOperationException>(() => PostCallbackAsync(withoutCookie, ("PaRes", "any")));
            Assert.Contains(_backend.Logs.Entries, e => e.Level == LogLevel.Error && e.Message == "3D Secure session data is not found in model and cookies.");
        }

        [Fact]
        public async Task RedirectPaymentSetsTheSessionCookieAndItsGetCallbackSucceeds()
        {
            // Any StripeOptions key makes BackendApisApp answer with a redirection URL. That URL
            // is the callback URL plus payment_intent=<transaction id>, and the widget redirects
            // the browser there.
            var created = await CreateAsync(("Apply3DSecure", "true"), ("StripeOptions[mode]", "card"), ("ThreeDSecureCallbackUrl", "http://localhost/payments/3d-secure"));
            var redirection = created.Headers.Location;
            // The query is "?payment_intent=<id>", so splitting on '=' leaves the id at index 1;
            // this works because the hex id holds no '='.
            var transactionId = redirection.Query.Split('=')[1];

            Assert.Equal(HttpStatusCode.Redirect, created.StatusCode);
            Assert.Equal("/payments/3d-secure", redirection.AbsolutePath);
            // The widget answers with exactly one Set-Cookie header, whose value is the
            // transaction id.
            Assert.StartsWith($"ThreeDSSessionData={transactionId};", created.Headers.GetValues("Set-Cookie").Single());

            // The redirection URL names localhost, so only its path and query are sent to the test
            // server, and the cookie goes along.
            var response = await _client.GetAsync(redirection.PathAndQuery);

            var payment = await _backend.StandInPaymentAsync(transactionId);
            Assert.Equal(ResultUrl + payment["id"], response.Headers.Location.ToString());
            Assert.Equal(6, (int)payment["statusId"]);
        }

        [Fact]
        public async Task PaymentWithout3DSecureGoesToTheResultPageAndARefusedOneFails()
        {
            // Without Apply3DSecure, BackendApisApp stores the payment as 6 at once, and the
            // widget goes straight to the result page.
            var response = await CreateAsync();

            Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);
            Assert.StartsWith(ResultUrl, response.Headers.Location.ToString());
            // Amount 0 gets a 400 from BackendApisApp. The widget raises it as a
            // FailedDependencyException carrying the API message, and it surfaces from the client
            // call.
            var refused = await Assert.ThrowsAsync<FailedDependencyException>(() => CreateAsync(("Amount", "0")));
            Assert.Equal("Amount must be greater than 0 and Currency is required.", refused.Message);
            // The error the widget logs includes the request's EntryMethod value.
            Assert.Contains(_backend.Logs.Entries, e => e.Level == LogLevel.Error && e.Message.Contains("EntryMethod = Ecommerce"));
        }

        [Fact]
        public async Task FrictionlessAuthenticatesWithPDataAndAsksForAChallengeWithout()
        {
            // Both payments start at 1 with a challenge form, so the frictionless route accepts
            // each.
            var (md, _) = await CreateWithHtmlFormAsync();
            var (challengedMd, _) = await CreateWithHtmlFormAsync();
            var paymentId = (long)(await _backend.StandInPaymentAsync(md))["id"];
            var challengedId = (long)(await _backend.StandInPaymentAsync(challengedMd))["id"];

            // Non-empty PData makes BackendApisApp set 6 and return no form, so the widget replies
            // with paymentId and the result url.
            var reply = await FrictionlessAsync(paymentId, "device-data");
            // Empty PData leaves the payment at 1. BackendApisApp issues a fresh form for the same
            // MD, and the widget passes it on as threeDSecureHtmlForm.
            var challenge = await FrictionlessAsync(challengedId, "");

            Assert.Equal(paymentId, (long)reply["paymentId"]);
            Assert.Equal(ResultUrl + paymentId, (string)reply["url"]);
            Assert.Equal(6, (int)(await _backend.StandInPaymentAsync(md))["statusId"]);
            Assert.Contains($"name=\"MD\" value=\"{challengedMd}\"", (string)challenge["threeDSecureHtmlForm"]);
            Assert.Equal(1, (int)(await _backend.StandInPaymentAsync(challengedMd))["statusId"]);
        }

        private async Task<JObject> FrictionlessAsync(long paymentId, string pData)
        {
            // The frictionless route in BackendApisApp does not compare transaction ids, so "tx"
            // is enough.
            var body = new JObject { ["paymentId"] = paymentId, ["transactionId"] = "tx", ["pData"] = pData }.ToString();
            var response = await _client.PostAsync("/payments/3d-secure-frictionless", new StringContent(body, Encoding.UTF8, "application/json"));
            // Parses the reply whatever its status code, so a failed call shows up as missing
            // fields in the assertions.
            return JObject.Parse(await response.Content.ReadAsStringAsync());
        }
    }
}
