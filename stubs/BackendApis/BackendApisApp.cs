// Stand-in for the company's Payment, Booking and Client APIs: backend servers that can't be had here.
// It keeps its records in memory (ids from 1) and answers as the widget expects: {"data": ...} on success,
// a 4xx with {"error": {"message": "..."}} on error. Payment statuses: 1 Pending, 4 Declined3d, 6 Successful.
// Customers and agents (Client API) come from clients.json beside this file.
// Start: dotnet run --project stubs/BackendApis --urls http://localhost:5100
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.WebUtilities;

namespace Torvovex.Stubs.BackendApis
{
    public static class BackendApisApp
    {
        private const long Pending = 1, Declined3d = 4, Successful = 6;

        public static void Main(string[] args) => Create(args).Run();

        public static WebApplication Create(string[] args)
        {
            var app = WebApplication.CreateBuilder(args).Build();
            var payments = new List<StubPayment>();

            IResult WithPayment(long id, Func<StubPayment, IResult> reply)
            {
                lock (payments)
                {
                    var payment = payments.FirstOrDefault(p => p.Id == id);
                    return payment == null ? Error(404, $"Payment {id} not found.") : reply(payment);
                }
            }

            app.MapPost("api/online-payments", (PaymentRequest request) =>
            {
                if (request.Amount <= 0 || string.IsNullOrWhiteSpace(request.Currency))
                    return Error(400, "Amount must be greater than 0 and Currency is required.");

                lock (payments)
                {
                    var payment = new StubPayment
                    {
                        Id = payments.Count + 1,
                        TransactionId = Guid.NewGuid().ToString("N"),
                        BookingId = request.BookingId,
                        Amount = request.Amount,
                        Currency = request.Currency,
                        ThreeDSecureCallbackUrl = request.ThreeDSecureCallbackUrl,
                        StatusId = request.Apply3DSecure == true ? Pending : Successful
                    };
                    if (payment.StatusId == Pending && request.StripeOptions != null)
                        payment.ThreeDSecureRedirectionUrl = QueryHelpers.AddQueryString(request.ThreeDSecureCallbackUrl ?? "", "payment_intent", payment.TransactionId);
                    else if (payment.StatusId == Pending)
                        payment.ThreeDSecureHtmlForm = NewChallengeForm(payment);

                    payments.Add(payment);
                    return Data(payment);
                }
            });

            app.MapPost("api/online-payments/{id:long}/authentication-3d-secure", (long id, AuthenticationRequest request) => WithPayment(id, payment =>
            {
                if (payment.StatusId != Pending || payment.TransactionId != request.TransactionId)
                    return Error(400, $"Payment {id} is not pending for transaction {request.TransactionId}.");

                var answered = payment.Token == null || payment.Token == request.PaRes || payment.Token == request.CRes;
                payment.StatusId = answered ? Successful : Declined3d;
                return Data(payment);
            }));

            app.MapPost("api/online-payments/{id:long}/authentication-3d-secure-frictionless", (long id, AuthenticationRequest request) => WithPayment(id, payment =>
            {
                if (payment.StatusId != Pending)
                    return Error(400, $"Payment {id} is not pending.");

                if (!string.IsNullOrEmpty(request.PData))
                    payment.StatusId = Successful;
                var form = payment.StatusId == Pending ? NewChallengeForm(payment) : null;
                return Data(new { payment.Id, ThreeDSecureHtmlForm = form });
            }));

            foreach (var step in new[] { "challenge", "fallback", "finalize" })
            {
                app.MapPost($"api/online-payments/{{id:long}}/{step}", (long id) => WithPayment(id, payment =>
                {
                    if (payment.StatusId != Pending)
                        return Error(400, $"Payment {id} is not pending.");

                    payment.StatusId = Successful;
                    return Data(payment);
                }));
            }

            app.MapGet("api/payments", (long? bookingId, string transactionId) =>
            {
                lock (payments)
                {
                    return Data(payments.Where(p => (bookingId == null || p.BookingId == bookingId)
                        && (transactionId == null || p.TransactionId == transactionId)).ToList());
                }
            });

            app.MapGet("api/payments/{id:long}", (long id) => WithPayment(id, Data));

            app.MapPost("api/payments", (PaymentRequest request) =>
            {
                if (request.Amount <= 0)
                    return Error(400, "Amount must be greater than 0.");

                lock (payments)
                {
                    var payment = new StubPayment
                    {
                        Id = payments.Count + 1,
                        TransactionId = request.TransactionId,
                        BookingId = request.BookingId,
                        Amount = request.Amount,
                        Currency = request.Currency,
                        StatusId = request.StatusId ?? 0
                    };
                    payments.Add(payment);
                    return Data(payment);
                }
            });

            var bookings = new List<StubBooking>();

            app.MapPost("api/bookings", (BookingRequest request) =>
            {
                if (request.CustomerId == null && request.AgentId == null)
                    return Error(400, "A booking needs a CustomerId or an AgentId.");

                lock (bookings)
                {
                    var now = DateTime.UtcNow;
                    var booking = new StubBooking
                    {
                        Id = bookings.Count + 1,
                        CustomerId = request.CustomerId,
                        AgentId = request.AgentId,
                        BalanceDueDate = request.BalanceDueDate,
                        Notes = new List<StubNote>(),
                        CreatedDate = now
                    };
                    booking.Reference = $"TVX{booking.Id:D6}";
                    if (request.Note != null)
                        booking.Notes.Add(new StubNote { StaffMemberId = request.Note.StaffMemberId, Note = request.Note.Note, CreatedDate = now });

                    bookings.Add(booking);
                    return Data(booking);
                }
            });

            app.MapGet("api/bookings/{id:long}", (long id) =>
            {
                lock (bookings)
                {
                    var booking = bookings.FirstOrDefault(b => b.Id == id);
                    return booking == null ? Error(404, $"Booking {id} not found.") : Data(booking);
                }
            });

            var clients = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "clients.json")));
            foreach (var (kind, route) in new[] { ("customers", "api/customers/{id:long}"), ("agents", "api/agents/{id:long}") })
            {
                app.MapGet(route, (long id) =>
                {
                    var client = clients[kind].AsArray().FirstOrDefault(c => (long)c["id"] == id);
                    return client == null ? Error(404, $"No {kind[..^1]} {id}.") : Data(client);
                });
            }

            return app;
        }

        private static string NewChallengeForm(StubPayment payment)
        {
            payment.Token = Convert.ToHexString(RandomNumberGenerator.GetBytes(16));

            return $"<form method=\"post\" action=\"{WebUtility.HtmlEncode(payment.ThreeDSecureCallbackUrl)}\">" +
                $"<input type=\"hidden\" name=\"MD\" value=\"{payment.TransactionId}\" />" +
                $"<input type=\"hidden\" name=\"PaRes\" value=\"{payment.Token}\" />" +
                "<button type=\"submit\">Continue</button></form>";
        }

        private static IResult Data(object data) => Results.Json(new { data });

        private static IResult Error(int statusCode, string message) => Results.Json(new { error = new { message } }, statusCode: statusCode);
    }
}
