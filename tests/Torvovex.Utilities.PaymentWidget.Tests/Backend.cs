/*
 * Starts BackendApisApp on a loopback port and points the widget's PaymentAPI, BookingAPI and
 * ClientAPI base URLs at it through environment variables. It then wraps the widget's own Program
 * in a WebApplicationFactory that runs as Production and sends every log entry to one LogSink.
 * Through the collection fixture below, xUnit builds one Backend and shares it with every class
 * marked Collection(nameof(Backend)), so payments, bookings and log entries pile up across those
 * tests. Tests read results back through StandInPaymentAsync and Logs.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json.Linq;
using Torvovex.Stubs.BackendApis;
using Xunit;

namespace Torvovex.Utilities.PaymentWidget.Tests
{
    /// <summary>The stand-in on a loopback port and the widget, through its real start, pointed at it.</summary>
    public sealed class Backend : IDisposable
    {
        public WebApplication StandIn { get; }
        public string StandInUrl { get; }
        public WebApplicationFactory<Program> Widget { get; }
        public LogSink Logs { get; } = new LogSink();

        public Backend()
        {
            // Port 0 lets the operating system pick a free port, so the real address is known only
            // after StartAsync.
            StandIn = BackendApisApp.Create(new[] { "--urls", "http://127.0.0.1:0" });
            StandIn.StartAsync().GetAwaiter().GetResult();
            StandInUrl = StandIn.Urls.First() + "/";
            // These variables must be set before the factory builds the widget host, which it does
            // lazily on first use. Configuration reads the double underscore as a section
            // separator.
            foreach (var api in new[] { "PaymentAPI", "BookingAPI", "ClientAPI" })
                Environment.SetEnvironmentVariable($"Urls__{api}__Base", StandInUrl);

            Widget = new WebApplicationFactory<Program>().WithWebHostBuilder(builder => builder
                .UseEnvironment("Production")
                .ConfigureLogging(logging => logging.AddProvider(Logs)));
        }

        public async Task<JObject> StandInPaymentAsync(string transactionId)
        {
            using var http = new System.Net.Http.HttpClient();
            var reply = JObject.Parse(await http.GetStringAsync($"{StandInUrl}api/payments?transactionId={transactionId}"));
            // Single throws unless exactly one payment has this transaction id.
            return (JObject)reply["data"].Single();
        }

        public void Dispose()
        {
            Widget.Dispose();
            StandIn.DisposeAsync().AsTask().GetAwaiter().GetResult();
        }
    }

    /// <summary>
    /// Every class in this collection gets the same Backend, and xUnit runs tests in one collection
    /// one at a time.
    /// </summary>
    [CollectionDefinition(nameof(Backend))]
    public class BackendCollection : ICollectionFixture<Backend>
    {
    }

    public sealed class LogSink : ILoggerProvider, ILogger
    {
        /// <summary>
        /// A ConcurrentQueue lets request threads add entries while a test enumerates them.
        /// </summary>
        public ConcurrentQueue<(LogLevel Level, string Message)> Entries { get; } = new();

        /// <summary>
        /// Every category gets this same instance, so all entries land in one queue.
        /// </summary>
        public ILogger CreateLogger(string categoryName) => this;

        public IDisposable BeginScope<TState>(TState state) => null;

        public bool IsEnabled(LogLevel logLevel) => true;

        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
            => Entries.Enqueue((logLevel, formatter(state, exception)));

        public void Dispose()
        {
        }
    }
}
