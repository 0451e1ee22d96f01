/*
 * Logs each incoming request's body, query string and headers before the MVC action runs, with
 * Authorization and Cookie header values replaced by "[REDACTED]". As an authorization filter it
 * first turns on request buffering, so the body stream can be rewound when the action filter reads
 * it. The action filter then logs and hands control on to the action even if logging throws.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace Torvovex.Utilities.PaymentWidget.RequestPipeline
{
    internal class LogRequestBodyAttribute : ActionFilterAttribute, IAuthorizationFilter
    {
        public override async Task OnActionExecutionAsync(ActionExecutingContext context, ActionExecutionDelegate next)
        {
            try
            {
                await LogRequest(context);
            }
            catch
            {
                //ignored
            }

            await base.OnActionExecutionAsync(context, next);
        }

        private async Task LogRequest(ActionExecutingContext context)
        {
            var logger = context.HttpContext.RequestServices.GetRequiredService<ILogger<LogRequestBodyAttribute>>();
            var request = context.HttpContext.Request;

            // A header with several values is joined by StringValues.ToString into one
            // comma-separated string. The check for sensitive header names ignores case.
            var headers = request.Headers.ToDictionary(h => h.Key, h => IsSensitiveHeader(h.Key) ? "[REDACTED]" : h.Value.ToString());

            var body = await ReadRequestBody(request);
            var query = request.QueryString.ToString();

            logger.LogInformation("Request Body: {Body}; Request Headers: {Headers}; Query: {Query}",
                body, headers, query);
        }

        private static bool IsSensitiveHeader(string name)
        {
            return string.Equals(name, "Authorization", StringComparison.OrdinalIgnoreCase)
                || string.Equals(name, "Cookie", StringComparison.OrdinalIgnoreCase);
        }

        private static async Task<string> ReadRequestBody(HttpRequest request)
        {


            if (request.HasFormContentType)
            {
                var form = await request.ReadFormAsync();

                return JsonConvert.SerializeObject(form);
            }

            if (request.Body.CanRead && request.Body.CanSeek)
            {
                // Other bodies are read only when the content type contains "application/json", in
                // any letter case. Anything else is logged as an empty body.
                if (request.ContentType == null || !request.ContentType.ToLower().Contains("application/json"))
                {
                    return string.Empty;
                }

                using var ms = new MemoryStream();

                // Rewinding before the copy lets the log see the whole body. Rewinding after it
                // leaves the stream at its start for any later reader.
                request.Body.Position = 0;
                await request.Body.CopyToAsync(ms);
                request.Body.Position = 0;

                ms.Position = 0;

                using var reader = new StreamReader(ms);
                var body = await reader.ReadToEndAsync();

                return body;
            }

            return string.Empty;
        }

        /// <summary>
        /// Authorization filters run before action filters, so enabling buffering here is what
        /// makes the body seekable. Without it a non-seekable body skips the JSON branch and is
        /// logged as empty.
        /// </summary>
        public void OnAuthorization(AuthorizationFilterContext context)
        {
            if (!context.HttpContext.Request.Body.CanSeek)
            {
                context.HttpContext.Request.EnableBuffering();
            }
        }
    }
}
