// Stand-in for the company's Payment, Booking and Client APIs: backend servers that can't be had here.
// It keeps its records in memory (ids from 1) and answers as the widget expects: {"data": ...} on success,
// a 4xx with {"error": {"message": "..."}} on error. Payment statuses: 1 Pending, 4 Declined3d, 6 Successful.
// Start: dotnet run --project stubs/BackendApis --urls http://localhost:5100
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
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

            app.MapPost("api/online-payments/{id:long}/authentication-3d-secure", (long id, AuthenticationRequest request) =>
            {
                lock (payments)
                {
                    var payment = payments.FirstOrDefault(p => p.Id == id);
                    if (payment == null)
                        return Error(404, $"Payment {id} not found.");
                    if (payment.StatusId != Pending || payment.TransactionId != request.TransactionId)
                        return Error(400, $"Payment {id} is not pending for transaction {request.TransactionId}.");

                    var answered = payment.Token == null || payment.Token == request.PaRes || payment.Token == request.CRes;
                    payment.StatusId = answered ? Successful : Declined3d;
                    return Data(payment);
                }
            });

            app.MapPost("api/online-payments/{id:long}/authentication-3d-secure-frictionless", (long id, AuthenticationRequest request) =>
            {
                lock (payments)
                {
                    var payment = payments.FirstOrDefault(p => p.Id == id);
                    if (payment == null)
                        return Error(404, $"Payment {id} not found.");
                    if (payment.StatusId != Pending)
                        return Error(400, $"Payment {id} is not pending.");

                    if (!string.IsNullOrEmpty(request.PData))
                        payment.StatusId = Successful;
                    var form = payment.StatusId == Pending ? NewChallengeForm(payment) : null;
                    return Data(new { payment.Id, ThreeDSecureHtmlForm = form });
                }
            });

            app.MapGet("api/payments", (long? bookingId, string transactionId) =>
            {
                lock (payments)
                {
                    return Data(payments.Where(p => (bookingId == null || p.BookingId == bookingId)
                        && (transactionId == null || p.TransactionId == transactionId)).ToList());
                }
            });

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
