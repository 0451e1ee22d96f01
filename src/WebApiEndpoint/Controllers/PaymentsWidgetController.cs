/*
 * Drives the browser side of a card payment's 3-D Secure step. Create asks the payment service for
 * a payment and, when it is pending, stores its transaction id in a cookie and maps that id to the
 * payment id in the cache. It then sends the browser to the challenge URL or to a view holding the
 * challenge HTML form. The callback actions recover the transaction id from the posted model, the
 * query or that cookie, and resolve it to a payment id through the service or the cache. They then
 * ask the service to authenticate and redirect to the configured result page, with the payment id
 * in the query.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;
using Torvovex.Utilities.PaymentWidget.Configurations;
using Torvovex.Utilities.PaymentWidget.Models.PaymentApi.Payment;
using Torvovex.Utilities.PaymentWidget.Models.PaymentWidgetModels;
using Torvovex.Utilities.PaymentWidget.RequestPipeline;
using Torvovex.Utilities.PaymentWidget.Services;
using Torvovex.Utilities.PaymentWidget.Services.Payment;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Torvovex.Utilities.PaymentWidget.Extensions;
using Microsoft.AspNetCore.WebUtilities;
using Torvovex.Utilities.PaymentWidget.Exceptions;
using Torvovex.Utilities.PaymentWidget.Models.Test;

namespace Torvovex.Utilities.PaymentWidget.Controllers
{
    public class PaymentsWidgetController : Controller
    {
        private readonly ICachedService _cachedService;
        private readonly IPaymentService _paymentService;
        /// <summary>
        /// Every property below reads Value again, so each request sees the settings snapshot bound
        /// for that request.
        /// </summary>
        private readonly IOptionsSnapshot<PaymentWidgetSettings> _paymentWidgetSettings;
        private readonly ILogger<PaymentsWidgetController> _logger;

        /// <summary>
        /// Fallbacks used when the settings leave the matching value null.
        /// </summary>
        private const int DefaultCacheStorageSeconds = 14400; //4 hours
        private const int DefaultCookieStorageSeconds = 14400; //4 hours

        private int CacheStorageSeconds => _paymentWidgetSettings.Value.CacheStorageSeconds ?? DefaultCacheStorageSeconds;
        private int CookieStorageSeconds => _paymentWidgetSettings.Value.CookieStorageSeconds ?? DefaultCookieStorageSeconds;

        /// <summary>
        /// Create writes the cookie under this key and the callbacks read it back. The prefix forms
        /// cache keys, so transaction "abc" is stored as "transactionId_abc". The flag is the query
        /// parameter that carries the payment id to the result page.
        /// </summary>
        private const string ThreeDSecureSessionDataCookieKey = "ThreeDSSessionData";
        private const string PaymentIdKey = "transactionId_";
        private const string PaymentIdFlag = "trId";

        public PaymentsWidgetController(
            ICachedService cachedService,
            IPaymentService paymentService,
            IOptionsSnapshot<PaymentWidgetSettings> paymentWidgetSettings,
            ILogger<PaymentsWidgetController> logger)
        {
            _cachedService = cachedService;
            // A missing logger becomes a no-op logger, so later log calls need no null checks.
            _logger = logger ?? NullLogger<PaymentsWidgetController>.Instance;
            _paymentService = paymentService;
            _paymentWidgetSettings = paymentWidgetSettings;
        }

        [Route("/payments/3d-secure-redirection")]
        public async Task<IActionResult> Create(OnlinePaymentCreateModel model)
        {
            if (model == null) 
                throw new BadRequestException("Payment create model is not valid.");

            var payment = await _paymentService.CreatePaymentAsync(model, Request);
            if (payment == null) 
                throw new BadRequestException("Unknown error occured on create paymen.");

            // Only pending payments get the cache entry, the cookie and a challenge. Any other
            // status goes straight to the result page.
            if (payment.StatusId == (long)Models.PaymentApi.PaymentStatus.PaymentStatus.Pending)
            {
                // This entry lets the callbacks find the payment id when the service's lookup by
                // transaction id returns nothing.
                await _cachedService.SetAsync($"{PaymentIdKey}{payment.TransactionId}", payment.Id, CacheStorageSeconds).ConfigureAwait(false);

                // The callbacks fall back to this cookie when their request carries no session
                // data. HttpOnly keeps it out of page scripts.
                Response.Cookies.Append(ThreeDSecureSessionDataCookieKey, payment.TransactionId, new CookieOptions
                {
                    HttpOnly = true,
                    Expires = DateTime.UtcNow.AddSeconds(CookieStorageSeconds)
                });

                // A redirection URL wins over an HTML form. A pending payment with neither falls
                // through to the result redirect below.
                if (!string.IsNullOrWhiteSpace(payment.ThreeDSecureRedirectionUrl))
                    return Redirect(payment.ThreeDSecureRedirectionUrl);

                if (!string.IsNullOrWhiteSpace(payment.ThreeDSecureHtmlForm))
                {
                    // An unset setting means false, and the view receives the flag in the model.
                    var autoSubmit = _paymentWidgetSettings.Value.SkipThreeDSecureRedirectionConfirmation ?? false;

                    var viewModel = new ThreeDSecureModel
                    {
                        AutoSubmit = autoSubmit,
                        HtmlForm = payment.ThreeDSecureHtmlForm
                    };

                    return View(viewModel);
                }
            }

            var url = GetPaymentResultUrl(payment.Id);
            return Redirect(url);
        }

        [HttpPost]
        [Route("/payments/3d-secure-post")]
        [LogRequestBody]
        public async Task<IActionResult> ThreeDSecurePost(ThreeDSecureCallbackModel model, [FromQuery]string pdata = null)
        {
            // Takes the transaction id from ThreeDSSessionData, then md, then the cookie. If all
            // are empty it throws InvalidOperationException, before any service call.
            var transactionId = GetTransactionIdOrThrow(model);
            var paymentId = await GetPaymentIdByTransactionId(transactionId);

            // Both challenge response fields are copied, and whichever one the callback posted is
            // filled.
            var authenticationModel = new ThreeDSecureAuthenticationModel
            {
                PaRes = model?.PaRes,
                CRes = model?.cres,
                TransactionId = transactionId,
                AuthenticationTransactionId = GetAuthenticationTransactionId(model),
                PData = pdata
            };

            // The redirect is returned only after this call completes. If it throws, no redirect
            // is produced.
            await _paymentService.Authenticate3DSecureAsync(paymentId, authenticationModel).ConfigureAwait(false);

            var url = GetPaymentResultUrl(paymentId);
            return Redirect(url);
        }

        private static string GetAuthenticationTransactionId(ThreeDSecureCallbackModel model)
        {
            // Prefers the model's own authentication id and falls back to its transaction id. If
            // both are blank the result is null.
            if (!string.IsNullOrWhiteSpace(model?.AuthenticationTransactionId))
                return model.AuthenticationTransactionId;

            if (!string.IsNullOrWhiteSpace(model?.TransactionId))
                return model.TransactionId;

            return null;
        }

        [HttpGet]
        [Route("/payments/3d-secure")]
        public async Task<IActionResult> ThreeDSecure(string payment_Intent, string payment_intent_client_secret, string source_type)
        {
            // Only payment_Intent is read as the transaction id. When it is blank, the cookie
            // written by Create is used.
            var transactionId = GetTransactionIdOrThrow(payment_Intent);
            var paymentId = await GetPaymentIdByTransactionId(transactionId);

            var model = new ThreeDSecureAuthenticationModel { TransactionId = transactionId };
            await _paymentService.Authenticate3DSecureAsync(paymentId, model).ConfigureAwait(false);

            var url = GetPaymentResultUrl(paymentId);
            return Redirect(url);
        }

        [HttpPost]
        [LogRequestBody]
        [Route("/payments/3d-secure-frictionless")]
        [Produces("application/json")]
        [Consumes("application/json")]
        public async Task<IActionResult> ThreeDSecureFrictionless([FromBody]ThreeDSecureFrictionlessModel model)
        {
            // The response is serialized here with camel-case names, so PaymentId is sent as
            // paymentId whatever serializer the app uses by default.
            var response = await _paymentService.Authenticate3DSecureFrictionlessAsync(model);
            var content = JsonConvert.SerializeObject(
                MapToClientModel(response),
                new JsonSerializerSettings { ContractResolver = new CamelCasePropertyNamesContractResolver() }
            );

            return new ContentResult
            {
                Content = content,
                ContentType = "application/json",
                StatusCode = 200
            };
        }

        private FrictionlessClientModel MapToClientModel(FrictionlessGetModel model)
        {
            // Url uses the same result link as the redirecting actions, so a client script can
            // navigate there itself.
            return new FrictionlessClientModel
            {
                PaymentId = model.Id,
                ThreeDSecureHtmlForm = model.ThreeDSecureHtmlForm,
                Url = GetPaymentResultUrl(model.Id)
            };
        }

        private string GetTransactionIdOrThrow(ThreeDSecureCallbackModel model)
        {
            // ThreeDSSessionData is used when it is not whitespace. Otherwise md is passed on,
            // even if null, and the string overload handles the empty case.
            var threeDSsessionData = !string.IsNullOrWhiteSpace(model?.ThreeDSSessionData) ? model.ThreeDSSessionData : model?.md;
            return GetTransactionIdOrThrow(threeDSsessionData);
        }

        private string GetTransactionIdOrThrow(string threeDsSessionData)
        {
            if (!string.IsNullOrWhiteSpace(threeDsSessionData))
                return threeDsSessionData;

            // Reached when the request supplied nothing. The value is the one Create stored, and
            // its use is logged as a warning.
            var sessionCookieValue = Request.Cookies[ThreeDSecureSessionDataCookieKey];
            if (!string.IsNullOrWhiteSpace(sessionCookieValue))
            {
                _logger.LogWarning("3D Secure session data is not found in model. Successfully restored it from the cookies: '{ThreeDSSessionData}'", sessionCookieValue);
                return sessionCookieValue;
            }

            _logger.LogError("3D Secure session data is not found in model and cookies.");
            throw new InvalidOperationException("3D Secure session data is not found in request model and cookies");
        }

        private async Task<long> GetPaymentIdByTransactionId(string transactionId)
        {
            // The service lookup comes first. The cache is read only when that lookup returns null
            // or an empty list, and the first match wins.
            var payments = await _paymentService.GetListAsync(transactionId: transactionId);
            
            if (payments != null && payments.Any())
                return payments.First().Id;

            return await _cachedService.GetAsync<long>($"{PaymentIdKey}{transactionId}");
        }

        private string GetPaymentResultUrl(long paymentId)
        {
            string GetAbsoluteUrl()
            {
                try
                {
                    // Uri joining keeps a base path that ends in a slash. A base ".../app/" with
                    // "result" gives ".../app/result", while ".../app" gives ".../result".
                    var absoluteUri = new Uri(new Uri(_paymentWidgetSettings.Value.WebsiteUrl), _paymentWidgetSettings.Value.PaymentResultPath);
                    return absoluteUri.AbsoluteUri;
                }
                catch (Exception e)
                {
                    _logger.LogError(e, "Error while getting payment result url. Check the payment widget configuration urls");
                    // A missing or relative setting makes the Uri constructor throw. The two raw
                    // strings are then joined as they are.
                    return _paymentWidgetSettings.Value.WebsiteUrl + _paymentWidgetSettings.Value.PaymentResultPath;
                }
            }

            // AddQueryString appends with "?" or with "&" when a query already exists, so payment
            // 42 adds "trId=42".
            return $"{QueryHelpers.AddQueryString(GetAbsoluteUrl(), new Dictionary<string, string> { [PaymentIdFlag] = $"{paymentId}" })}";
        }

        public async Task<IActionResult> Test()
        {
            // Writes a fixed value to the cache, reads it back under the same key, and shows the
            // result in the view.
            await _cachedService.SetAsync<string>("test", "123", DefaultCacheStorageSeconds);
            var resp = await _cachedService.GetAsync<string>("test");
            var model = new TestModel { TestValue = resp };

            return View(model);
        }

        public IActionResult Test2()
        {
            return View();
        }
    }
}
