/*
 * Both tests start the app in memory, request a page over an in-process client, and check that the
 * returned HTML contains expected text.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc.Testing;
using Xunit;

namespace Torvovex.Utilities.PaymentWidget.Tests
{
    /// <summary>
    /// xUnit builds one factory for this class, so both tests share a single app instance.
    /// </summary>
    public class WidgetPagesTests : IClassFixture<WebApplicationFactory<Program>>
    {
        private readonly WebApplicationFactory<Program> _widget;

        public WidgetPagesTests(WebApplicationFactory<Program> widget)
        {
            _widget = widget;
        }

        [Fact]
        public async Task TestPageShowsTheValueReadBackFromTheCache()
        {
            var page = await _widget.CreateClient().GetStringAsync("/PaymentsWidget/Test");

            // Exact markup match, so any whitespace or attribute added inside body fails it.
            Assert.Contains("<body>123</body>", page);
        }

        [Fact]
        public async Task Test2PageIsServed()
        {
            // GetStringAsync throws on a non-success status, so an error page fails before the
            // text check.
            var page = await _widget.CreateClient().GetStringAsync("/PaymentsWidget/Test2");

            Assert.Contains("Test2", page);
        }
    }
}
