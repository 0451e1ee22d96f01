/*
 * Builds anonymous objects that copy selected properties of the two payment models, so the logger
 * receives these objects instead of the models themselves. Only the properties listed here appear.
 * A property added to a model stays out of logs until it is also added here.
 */
using Torvovex.Utilities.PaymentWidget.Models.PaymentApi.Payment;

namespace Torvovex.Utilities.PaymentWidget.Extensions
{
    public static class LoggerExtensions
    {
        /// <summary>
        /// Returns a new anonymous object. Its member names match the source property names, so a
        /// structured log shows the same field names as the model.
        /// </summary>
        public static object SanitizeForLog(this PaymentCreateModel paymentCreateModel)
        {
            return new
            {
                paymentCreateModel.TransactionId,
                paymentCreateModel.StaffMemberId,
                paymentCreateModel.BookingId,

                paymentCreateModel.Amount,
                paymentCreateModel.Currency,
                paymentCreateModel.BookingOrderId,

                paymentCreateModel.TransactionTypeId,
                paymentCreateModel.TypeId,
                paymentCreateModel.MethodId,
                paymentCreateModel.StatusId
            };
        }

        /// <summary>
        /// Copies the identifiers, amount, callback URLs and option objects listed below. Any
        /// property of the model that is not named here is left out of the result.
        /// </summary>
        public static object SanitizeForLog(this OnlinePaymentCreateModel onlinePaymentCreateModel)
        {
            return new
            {
                onlinePaymentCreateModel.StaffMemberId,
                onlinePaymentCreateModel.BrandId,
                onlinePaymentCreateModel.BookingId,
                onlinePaymentCreateModel.BookingOrderId,
                onlinePaymentCreateModel.MethodId,
                onlinePaymentCreateModel.Amount,
                onlinePaymentCreateModel.Currency,
                onlinePaymentCreateModel.Description,
                onlinePaymentCreateModel.Apply3DSecure,
                onlinePaymentCreateModel.WebSite,
                onlinePaymentCreateModel.EntryMethod,
                onlinePaymentCreateModel.AuthorizeOnly,
                onlinePaymentCreateModel.ChallengeCallbackUrl,
                onlinePaymentCreateModel.FallbackCallbackUrl,
                onlinePaymentCreateModel.BarclaycardOptions,
                onlinePaymentCreateModel.StripeOptions,
                onlinePaymentCreateModel.PayPalOptions,
                onlinePaymentCreateModel.KountOptions,
                onlinePaymentCreateModel.ClientInfo,
                onlinePaymentCreateModel.Note,
                onlinePaymentCreateModel.ThreeDSecureCallbackUrl,
                onlinePaymentCreateModel.ThreeDSecureFrictionlessCallbackUrl
            };
        }
    }
}
