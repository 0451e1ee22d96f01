/*
 * Builds a ClientInfoModel describing the caller of an ASP.NET Core request. Map reads the client
 * IP, user agent, referrer, content type and first preferred language. The IP comes from proxy
 * headers when present and otherwise from the connection. Language and IP values that hold comma
 * lists are cut down to their first entry.
 */
using System;
using System.Linq;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Torvovex.Utilities.PaymentWidget.Models.PaymentApi.Payment;

namespace Torvovex.Utilities.PaymentWidget.Mappings
{
    public static class PaymentMappings
    {
        #region Fields
        private const string userAgentKey = "User-Agent";
        private const string refererKey = "Referer";
        private const string languageKey = "Accept-Language";
        #endregion

        #region Methods
        
        /// <summary>
        /// A null request gives a null model rather than an exception.
        /// </summary>
        public static ClientInfoModel Map(this HttpRequest request)
        {
            if (request == null)
            {
                return null;
            }

            return new ClientInfoModel
            {
                Ip = GetClientIpAddress(request),
                UserAgent = GetValueInHeader(request, userAgentKey),
                Referrer = GetValueInHeader(request, refererKey),
                ContentType = request.ContentType,
                BrowserLanguage = GetLanguage(request)
            };
        }

        private static string GetClientIpAddress(this HttpRequest request)
        {
            var result = request.Headers["X-Real-IP"].FirstOrDefault();

            if (string.IsNullOrEmpty(result))
            {
                result = request.Headers["X-Forwarded-For"].FirstOrDefault();
            }

            if (string.IsNullOrEmpty(result))
            {
                result = request.HttpContext.Features.Get<IHttpConnectionFeature>().RemoteIpAddress.ToString();
            }

            if (!string.IsNullOrWhiteSpace(result))
            {
                if (result.Contains(","))
                {
                    result = result.Split(",").FirstOrDefault();
                }

                result = result?.Trim();
            }

            return result;
        }

        private static string GetLanguage(this HttpRequest request)
        {
            var result = GetValueInHeader(request, languageKey);

            if (!string.IsNullOrWhiteSpace(result))
            {
                // Takes only the first comma-separated entry. For example, "en-GB,en;q=0.9" gives
                // "en-GB".
                result = result.Split(',')[0];
            }

            return result;
        }

        /// <summary>
        /// Returns null when the request, its headers or the key is missing, or when the header is
        /// absent. Otherwise the header values are converted to one string.
        /// </summary>
        private static string GetValueInHeader(this HttpRequest request, string key)
        {
            if (request != null
                && request.Headers != null
                && !string.IsNullOrWhiteSpace(key)
                && request.Headers.TryGetValue(key, out var value))
            {
                return value;
            }

            return null;
        }

        #endregion
    }
}
