/*
 * Resolves the widget's payment, booking and client services from the shared Backend's widget host
 * and calls them directly. Each call therefore goes over HTTP to BackendApisApp, and each
 * assertion checks how the service maps either the {"data": ...} reply or an {"error": {"message":
 * ...}} reply. Because the Backend is shared, records made here stay for other tests. So the tests
 * compare ids the calls return, not fixed ids, except for booking 901. Status 6 is Successful and
 * 1 is Pending in BackendApisApp.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Torvovex.Utilities.PaymentWidget.Exceptions;
using Torvovex.Utilities.PaymentWidget.Models.BookingApi.Booking;
using Torvovex.Utilities.PaymentWidget.Models.BookingApi.Note;
using Torvovex.Utilities.PaymentWidget.Models.PaymentApi.Payment;
using Torvovex.Utilities.PaymentWidget.Services.Booking;
using Torvovex.Utilities.PaymentWidget.Services.ClientService;
using Torvovex.Utilities.PaymentWidget.Services.Payment;
using Xunit;

namespace Torvovex.Utilities.PaymentWidget.Tests
{
    [Collection(nameof(Backend))]
    public class BackendServiceTests
    {
        private readonly IServiceProvider _services;

        public BackendServiceTests(Backend backend)
        {
            // xUnit makes a new class instance for each test, so each test resolves its services
            // from a fresh scope.
            _services = backend.Widget.Services.CreateScope().ServiceProvider;
        }

        private IPaymentService Payments => _services.GetRequiredService<IPaymentService>();

        /// <summary>
        /// With Apply3DSecure true and no StripeOptions, BackendApisApp stores the payment as
        /// Pending (1) with a challenge form. The challenge, fallback and finalize routes accept
        /// only Pending payments.
        /// </summary>
        private Task<PaymentGetModel> CreatePendingAsync()
        {
            return Payments.CreatePaymentAsync(new OnlinePaymentCreateModel { Amount = 12m, Currency = "EUR", Apply3DSecure = true });
        }

        [Fact]
        public async Task PaymentServiceKeepsFindsAndCompletesPayments()
        {
            // The offline route stores the StatusId it is given, so this payment starts at 6
            // without any 3D Secure step.
            var offline = await Payments.CreateOfflinePaymentAsync(new PaymentCreateModel { TransactionId = "cash-1", BookingId = 901, Amount = 40m, Currency = "GBP", StatusId = 6 });

            Assert.Equal("cash-1", (await Payments.GetByIdAsync(offline.Id)).TransactionId);
            // Single works only while no other test in the shared Backend uses booking id 901.
            Assert.Equal(offline.Id, (await Payments.GetByBookingIdAsync(901)).Single().Id);
            Assert.Equal(offline.Id, (await Payments.GetListAsync(bookingId: 901)).Single().Id);
            // Each step gets its own new pending payment, because a payment that one step has
            // moved to 6 is refused with a 400 by the next.
            Assert.Equal(6, (await Payments.AuthenticatePaymentChallengeAsync((await CreatePendingAsync()).Id, new AuthenticationPaymentChallengeModel())).StatusId);
            Assert.Equal(6, (await Payments.AuthenticatePaymentFallbackAsync((await CreatePendingAsync()).Id, new AuthenticatePaymentFallbackModel())).StatusId);
            Assert.Equal(6, (await Payments.FinalizePaymentAsync((await CreatePendingAsync()).Id, new FinalizePaymentModel())).StatusId);
        }

        [Fact]
        public async Task BookingServiceCreatesBookingsAndFillsInTheirCustomerOrAgent()
        {
            var bookings = _services.GetRequiredService<IBookingService>();

            // Customer 1 here, agent 2 below and the names asserted later all come from
            // clients.json beside BackendApisApp.
            var created = await bookings.CreateBookingAsync(new BookingCreateModel { CustomerId = 1, Note = new BNoteCreateModel { Note = "Call after 5pm" } });
            var agentBooking = await bookings.CreateBookingAsync(new BookingCreateModel { AgentId = 2 });

            // The asserted customer last name shows that GetBookingAsync fills in Customer from
            // the Client API using the booking's CustomerId.
            var booking = await bookings.GetBookingAsync(created.Id);
            Assert.Equal(created.Reference, booking.Reference);
            Assert.Equal("Call after 5pm", booking.Notes.Single().Note);
            Assert.Equal("Lovelace", booking.Customer.LastName);
            // The agent booking is read with includeOrders true, and its Agent is still filled in
            // from the Client API.
            Assert.Equal("Contoso Holidays", (await bookings.GetBookingAsync(agentBooking.Id, includeOrders: true)).Agent.Name);
        }

        [Fact]
        public async Task ClientServiceGetsAgentsAndCustomers()
        {
            var clients = _services.GetRequiredService<IClientService>();

            Assert.Equal("Northwind Travel", (await clients.GetAgentAsync(1)).Name);
            // The customer and agent ids resolve through the api/customers and api/agents routes
            // of the same host.
            Assert.Equal("Turing", (await clients.GetCustomerAsync(2)).LastName);
        }

        [Fact]
        public async Task ApiErrorsReachTheCallerAsFailedDependencyWithTheApiMessage()
        {
            var bookings = _services.GetRequiredService<IBookingService>();
            var clients = _services.GetRequiredService<IClientService>();
            // Without Apply3DSecure, BackendApisApp stores this payment as 6 at once, so
            // finalizing it below fails with "is not pending".
            var successful = await Payments.CreatePaymentAsync(new OnlinePaymentCreateModel { Amount = 5m, Currency = "EUR" });

            // Checks both that the error arrives as a FailedDependencyException and that its
            // Message is the API's error message word for word.
            async Task AssertFails(string message, Func<Task> call) => Assert.Equal(message, (await Assert.ThrowsAsync<FailedDependencyException>(call)).Message);

            await AssertFails("Payment 9999 not found.", () => Payments.GetByIdAsync(9999));
            await AssertFails($"Payment {successful.Id} is not pending.", () => Payments.FinalizePaymentAsync(successful.Id, new FinalizePaymentModel()));
            await AssertFails("Booking 9999 not found.", () => bookings.GetBookingAsync(9999));
            // An empty model has neither CustomerId nor AgentId, which the booking route refuses
            // with a 400.
            await AssertFails("A booking needs a CustomerId or an AgentId.", () => bookings.CreateBookingAsync(new BookingCreateModel()));
            // BackendApisApp builds "customer" and "agent" by dropping the last letter of the
            // client kind.
            await AssertFails("No customer 9999.", () => clients.GetCustomerAsync(9999));
            await AssertFails("No agent 9999.", () => clients.GetAgentAsync(9999));
        }
    }
}
