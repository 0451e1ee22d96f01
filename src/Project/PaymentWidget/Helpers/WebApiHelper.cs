/*
 * Sends HTTP requests through one HttpClient owned by the helper, optionally with HTTP Basic
 * credentials and an "api-key" header set once as default headers in the constructor.
 * SendRequestAsync turns an enum verb and an optional string body into a request, awaits the
 * response and keeps the content, request and response it created in fields. Dispose then releases
 * the client and whichever content, request and response those fields hold. The returned response
 * is among the objects Dispose releases, so callers read it before disposing the helper.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;

namespace Torvovex.Utilities.PaymentWidget.Helpers
{
    internal sealed class WebApiHelper : IDisposable
    {
        #region Fields

        private readonly HttpClient client;
        private HttpContent httpContent;
        private HttpResponseMessage responseMessage;
        private HttpRequestMessage requestMessage;

        /// <summary>
        /// Maps each REQUEST_TYPE value to its HttpMethod. All four enum values have an entry, so
        /// the lookup in SendRequestAsync finds a method for any declared verb.
        /// </summary>
        private static readonly Dictionary<REQUEST_TYPE, HttpMethod> requestMethods = new Dictionary<REQUEST_TYPE, HttpMethod>
        {
            { REQUEST_TYPE.GET, HttpMethod.Get },
            { REQUEST_TYPE.POST, HttpMethod.Post },
            { REQUEST_TYPE.PUT, HttpMethod.Put },
            { REQUEST_TYPE.DELETE, HttpMethod.Delete }
        };

        /// <summary>
        /// MIME strings keyed by MEDIA_TYPE. SendRequestAsync here reads only the JSON entry.
        /// </summary>
        private static readonly Dictionary<MEDIA_TYPE, string> mediaTypes = new Dictionary<MEDIA_TYPE, string>
        {
            { MEDIA_TYPE.SOAP, "application/soap+xml" },
            { MEDIA_TYPE.OCTET, "application/octet-stream" },
            { MEDIA_TYPE.RTF, "application/rtf" },
            { MEDIA_TYPE.PDF, "application/pdf" },
            { MEDIA_TYPE.ZIP, "application/zip" },
            { MEDIA_TYPE.JSON, "application/json" },
            { MEDIA_TYPE.XML, "application/xml" },
        };

        #endregion


        #region Enums
        public enum REQUEST_TYPE
        {
            GET, POST, PUT, DELETE
        }

        public enum MEDIA_TYPE
        {
            SOAP, OCTET, RTF, PDF, ZIP, JSON, XML
        }

        #endregion

        #region Ctor / Dispose

        public WebApiHelper()
        {
            this.client = new HttpClient();
        }

        public WebApiHelper(string apiUsername, string apiPassword)
        {
            client = new HttpClient();
            // Basic authentication sends "username:password" as ASCII and then Base64. For
            // example, "u" and "p" give "u:p", which encodes to "dTpw".
            var byteArray = System.Text.Encoding.ASCII.GetBytes(apiUsername + ":" + apiPassword);
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", System.Convert.ToBase64String(byteArray));
            // The "api-key" header value is read from the "ApiKeyValue" configuration key. Because
            // it is a default header, every request sent through this client carries it.
            IConfiguration config = ConfigurationHelper.GetConfiguration();
            //**In case we need to lock with api key **//
            string apiKeyValue = config["ApiKeyValue"]; 
            client.DefaultRequestHeaders.Add("api-key", apiKeyValue);
           
        }

        public async Task<HttpResponseMessage> SendRequestAsync(Uri url, REQUEST_TYPE webReqType, string body = null)
        {
            // A null body means the request has no content, as a GET usually needs. Any other body
            // is sent as UTF-8 text with the application/json media type.
            httpContent = body != null ? new StringContent(body, Encoding.UTF8, mediaTypes[MEDIA_TYPE.JSON]) : null;
            requestMessage = new HttpRequestMessage()
            {
                Method = requestMethods[webReqType],
                Content = httpContent,
                RequestUri = url
            };

            // ConfigureAwait(false) keeps the rest of the method from resuming on the caller's
            // captured context.
            responseMessage = await client.SendAsync(requestMessage).ConfigureAwait(false);

            return responseMessage;
        }

        public void Dispose()
        {
            client?.Dispose();
            httpContent?.Dispose();
            requestMessage?.Dispose();
            responseMessage?.Dispose();
        }

        #endregion
    }
}
