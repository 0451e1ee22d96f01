/*
 * Contract for the payment workflow. It covers creating online and offline payments, reading them
 * by id, booking id or transaction id, and the authentication and finalization calls made on an
 * existing payment id. Most methods return a single PaymentGetModel, so the caller sees the
 * payment's state after each step.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Torvovex.Utilities.PaymentWidget.Models.PaymentApi.Payment;
using Torvovex.Utilities.PaymentWidget.Models.PaymentWidgetModels;

namespace Torvovex.Utilities.PaymentWidget.Services.Payment
{
    public interface IPaymentService
    {
        /// <summary>
        /// Only online creation takes the incoming HttpRequest. It defaults to null, so callers
        /// that have no request can still use this method.
        /// </summary>
        Task<PaymentGetModel> CreatePaymentAsync(OnlinePaymentCreateModel onlinePaymentCreateModel, HttpRequest request = null);
        Task<PaymentGetModel> CreateOfflinePaymentAsync(PaymentCreateModel paymentCreateModel);
        /// <summary>
        /// Parameter names here start with a capital letter, unlike those of GetListAsync, so
        /// callers using named arguments must match this exact casing.
        /// </summary>
        Task<List<PaymentGetModel>> GetByBookingIdAsync(long bookingId, bool? IncludeTransactionType = null, bool? IncludeType = null, bool? IncludeMethod = null, bool? IncludeStatus = null, bool? IncludeCCtype = null, bool? IncludeHistory = null);
        Task<PaymentGetModel> GetByIdAsync(long id, bool? IncludeTransactionType = null, bool? IncludeType = null, bool? IncludeMethod = null, bool? IncludeStatus = null, bool? IncludeCCtype = null, bool? IncludeHistory = null);
        /// <summary>
        /// Every filter is optional, so this single method can serve both booking-id and
        /// transaction-id lookups.
        /// </summary>
        Task<List<PaymentGetModel>> GetListAsync(long? bookingId = null, bool? includeTransactionType = null, bool? includeType = null, bool? includeMethod = null, bool? includeStatus = null, bool? includeCCtype = null, bool? includeHistory = null, string transactionId = null);
        Task<PaymentGetModel> AuthenticatePaymentChallengeAsync(long paymentId, AuthenticationPaymentChallengeModel model);
        Task<PaymentGetModel> AuthenticatePaymentFallbackAsync(long paymentId, AuthenticatePaymentFallbackModel model);
        Task<PaymentGetModel> Authenticate3DSecureAsync(long paymentId, ThreeDSecureAuthenticationModel model);
        /// <summary>
        /// This is the only authentication step that takes no payment id, and it returns
        /// FrictionlessGetModel rather than a payment.
        /// </summary>
        Task<FrictionlessGetModel> Authenticate3DSecureFrictionlessAsync(ThreeDSecureFrictionlessModel model);
        Task<PaymentGetModel> FinalizePaymentAsync(long paymentId, FinalizePaymentModel model);
    }
}
