/*
 * Sends payment operations to a remote payment HTTP API and returns its results to the widget:
 * creating online and offline payments, the 3-D Secure authentication steps, finalizing, and
 * reading payments by id, booking or filters. Every method follows one path: it reads the base
 * address, endpoint path and username/password from the options snapshot, builds the URI,
 * serializes the model with Newtonsoft JSON, sends it through a fresh WebApiHelper and reads the
 * body as text. A success status returns the Data of a SuccessResponseModel. A failure status
 * deserializes an ErrorResponseModel, logs it and, once outside the try block, throws
 * FailedDependencyException with the API's message. Anything thrown inside the try block, from URI
 * parsing to network or JSON errors, is rethrown as UnexpectedException, and no method needs
 * another to be called first.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Torvovex.Utilities.PaymentWidget.Configurations.PaymentApi;
using Torvovex.Utilities.PaymentWidget.Exceptions;
using Torvovex.Utilities.PaymentWidget.Extensions;
using Torvovex.Utilities.PaymentWidget.Helpers;
using Torvovex.Utilities.PaymentWidget.Mappings;
using Torvovex.Utilities.PaymentWidget.Models;
using Torvovex.Utilities.PaymentWidget.Models.PaymentApi.Payment;
using Torvovex.Utilities.PaymentWidget.Models.PaymentWidgetModels;
using Newtonsoft.Json;
using System.Linq;
using Microsoft.AspNetCore.Http;
namespace Torvovex.Utilities.PaymentWidget.Services.Payment
{
    /// <summary>
    /// Keeps no per-call state of its own: each method builds its own URI, helper and body and
    /// reads configuration at call time, so one call leaves nothing behind that a later call relies
    /// on.
    /// </summary>
    public class PaymentService : IPaymentService
    {
        /// <summary>
        /// Payment API settings; .Value supplies Base, the endpoint paths under OnlinePayments and
        /// Payments, and the Credentials pair. An options snapshot is computed once per scope, so
        /// every .Value read through one injected instance sees the same settings.
        /// </summary>
        private readonly IOptionsSnapshot<PaymentApiSettings> _paymentApiSettings;
        private readonly ILogger<PaymentService> _logger;

        /// <summary>
        /// Only stores the injected dependencies; no setting is read here, so a bad or missing
        /// configuration value surfaces on the first request that uses it, as an
        /// UnexpectedException.
        /// </summary>
        public PaymentService(
            IOptionsSnapshot<PaymentApiSettings> paymentApiSettings,
            ILogger<PaymentService> logger)
        {
            this._paymentApiSettings = paymentApiSettings;
            this._logger = logger;
        }

        /// <summary>
        /// Creates the payment.
        /// </summary>
        /// <param name="onlinePaymentCreateModel">The online payment create model.</param>
        /// <returns>PaymentGetModel.</returns>
        /// <exception cref="BadRequestException">Bad request.</exception>
        /// <exception cref="FailedDependencyException"></exception>
        public async Task<PaymentGetModel> CreatePaymentAsync(OnlinePaymentCreateModel onlinePaymentCreateModel, HttpRequest request = null)
        {
            // Declared before the try so the code after the catch can read it; every path that
            // leaves the try normally has assigned it, because success returns and any exception
            // is rethrown from the catch.
            ErrorModel error;
            try
            {
                // Base and the create path are joined by plain concatenation with no separator
                // added, so one of the two settings must carry the slash between them. A result
                // that isn't an absolute URI makes the constructor throw, which the catch turns
                // into UnexpectedException.
                Uri uri = new Uri(this._paymentApiSettings.Value.Base + this._paymentApiSettings.Value.OnlinePayments.Crud);
                String username = this._paymentApiSettings.Value.Credentials.Username;
                String password = this._paymentApiSettings.Value.Credentials.Password;
                String entryMethod = this._paymentApiSettings.Value.OnlinePayments.EntryMethod;

                // A configured, non-blank entry method overrides whatever the caller put on the
                // model; when the setting is null, empty or whitespace the caller's value stays.
                // The caller's model object is changed in place, so the caller sees the new value
                // after the call.
                if (!String.IsNullOrWhiteSpace(entryMethod))
                    onlinePaymentCreateModel.EntryMethod = entryMethod;

                // Client details are mapped from the incoming HTTP request only when one is
                // passed; with the default null, ClientInfo is left as the caller set it.
                if (request != null)
                    onlinePaymentCreateModel.ClientInfo = PaymentMappings.Map(request);
                
                // Serialization comes after both assignments above so that the entry method and
                // client info are part of the JSON sent to the API.
                String requestBody = JsonConvert.SerializeObject(onlinePaymentCreateModel);
                // A new helper is created per call with the configured username and password and
                // disposed when the block ends; the response body is read inside the block, before
                // disposal.
                using (WebApiHelper webAPIHelper = new WebApiHelper(username, password))
                {
                    var responseMessage = await webAPIHelper.SendRequestAsync(uri, WebApiHelper.REQUEST_TYPE.POST, requestBody).ConfigureAwait(false);
                    // The body is read as text before the status check because both branches
                    // deserialize the same string, once as the success envelope and once as the
                    // error envelope.
                    var result = await responseMessage.Content.ReadAsStringAsync().ConfigureAwait(false);

                    // Any 2xx status counts as success; every other status falls through to the
                    // error parsing below.
                    if (responseMessage.IsSuccessStatusCode)
                    {
                        // The API wraps results in an envelope; only its Data member is returned,
                        // and the ids logged next are read from it rather than from the request
                        // model.
                        var successResponse = JsonConvert.DeserializeObject<SuccessResponseModel<PaymentGetModel>>(result);

                        _logger.LogInformation("Successfully create payment for transaction {TransactionId} and payment {PaymentId}", successResponse.Data.TransactionId, successResponse.Data.Id);

                        return successResponse.Data;
                    }

                    // A non-success body is parsed as the error envelope and its Error kept for
                    // the throw after the catch. Parsing happens inside the try, so a body that
                    // doesn't deserialize as this envelope ends in UnexpectedException instead.
                    error = JsonConvert.DeserializeObject<ErrorResponseModel<PaymentGetModel>>(result).Error;
                    // The model is logged through SanitizeForLog rather than as is, here and in
                    // the catch below.
                    _logger.LogError("Failed to create payment {@OnlinePaymentCreateModel} with error {Error}", onlinePaymentCreateModel.SanitizeForLog(), error.Message);
                }
            }
            catch (Exception ex) // When unexpected triggered while communitcating to payment api
            {
                // Reached by any exception raised in the try, including URI, network and JSON
                // errors; it is logged with the sanitized model and rethrown as
                // UnexpectedException with the original kept as inner exception.
                _logger.LogError(ex, "Exception while creating payment {@OnlinePaymentCreateModel}", onlinePaymentCreateModel.SanitizeForLog());
                throw new UnexpectedException("Unknown error occured on create payment.", ex);
            }

            // This check sits outside the try so the FailedDependencyException it throws isn't
            // caught and rewrapped as UnexpectedException. Callers can therefore tell a failure
            // the API reported, carrying the API's message, from a transport or parsing failure.
            if (error != null) // When Payment api reasons failed to process
            {
                _logger.LogError("Server returned an error when attempting to create payment: {@Error}", error);
                throw new FailedDependencyException(error.Message);
            }

            throw new BadRequestException("Bad request.");
        }

        /// <summary>
        /// Authenticates the 3D secure.
        /// </summary>
        /// <param name="paymentId">The payment identifier.</param>
        /// <param name="model">The model.</param>
        /// <returns>PaymentGetModel.</returns>
        /// <exception cref="BadRequestException">Bad request.</exception>
        /// <exception cref="FailedDependencyException"></exception>
        public async Task<PaymentGetModel> Authenticate3DSecureAsync(long paymentId, ThreeDSecureAuthenticationModel model)
        {
            ErrorModel error;
            try
            {
                // Base plus the configured 3-D Secure path is used as a composite format string,
                // so the path must hold a {0} where the payment id goes. For paymentId 42, a path
                // ending in "online-payments/{0}/authentication-3d-secure" becomes
                // "online-payments/42/authentication-3d-secure". Any other brace in Base or the
                // path makes string.Format throw FormatException, which the catch reports as
                // UnexpectedException.
                string url = string.Format(this._paymentApiSettings.Value.Base + this._paymentApiSettings.Value.OnlinePayments.Authentication3dSecure, paymentId);
                String username = this._paymentApiSettings.Value.Credentials.Username;
                String password = this._paymentApiSettings.Value.Credentials.Password;
                // The whole authentication model becomes the JSON body; the payment id travels
                // only in the URL.
                var serializedModel = JsonConvert.SerializeObject(model);
                using (WebApiHelper webAPIHelper = new WebApiHelper(username, password))
                {
                    var responseMessage = await webAPIHelper.SendRequestAsync(new Uri(url), WebApiHelper.REQUEST_TYPE.POST, serializedModel).ConfigureAwait(false);
                    var result = await responseMessage.Content.ReadAsStringAsync().ConfigureAwait(false);

                    if (responseMessage.IsSuccessStatusCode)
                    {
                        var successResponse = JsonConvert.DeserializeObject<SuccessResponseModel<PaymentGetModel>>(result);

                        _logger.LogInformation("Successfully authenticate 3d secure payment {PaymentId} {@ThreeDSecureAuthenticationModel}", paymentId, model);

                        return successResponse.Data;
                    }

                    error = JsonConvert.DeserializeObject<ErrorResponseModel<PaymentGetModel>>(result).Error;
                    _logger.LogError("Failed to authenticate 3d secure payment {PaymentId} {@ThreeDSecureAuthenticationModel} with error {Error}", paymentId, model, error.Message);
                }
            }
            catch (Exception ex) // When exception triggered while communitcating to payment api
            {
                _logger.LogError(ex, "Exception while authenticating 3d secure payment {PaymentId} {@ThreeDSecureAuthenticationModel}", paymentId, model);
                throw new UnexpectedException("Unknown error occured on authenticate payment challenge.", ex);
            }

            if (error != null) // When Payment api reasons failed to process
            {
                _logger.LogError("Server returned an error when attempting to authenticate 3d secure payment {PaymentId}: {@Error}", paymentId, error);
                throw new FailedDependencyException(error.Message);
            }

            throw new BadRequestException("Bad request.");
        }

        /// <summary>
        /// Unlike the other authentication calls, this one takes the payment id from the model,
        /// uses a fixed path instead of a configured one, sends only part of the model and returns
        /// a FrictionlessGetModel rather than a payment.
        /// </summary>
        public async Task<FrictionlessGetModel> Authenticate3DSecureFrictionlessAsync(ThreeDSecureFrictionlessModel model)
        {
            // Logged before any work so the transaction, payment and debug tag are recorded even
            // when URI building or the request fails.
            _logger.LogInformation("Authenticating frictionless 3d secure payment for model transaction {TransactionId}; {PaymentId}; {DebugTag}",
                model.TransactionId, model.PaymentId, model.DebugTag);
            ErrorModel error;
            
            try
            {
                // Base is parsed on its own here; a value that isn't an absolute URI throws inside
                // the try and ends as UnexpectedException.
                var baseuri = new Uri(this._paymentApiSettings.Value.Base);
                // The payment id is formatted straight into the fixed path; for PaymentId 42 the
                // suffix is "api/online-payments/42/authentication-3d-secure-frictionless".
                var urlSuffix = String.Format("api/online-payments/{0}/authentication-3d-secure-frictionless", model.PaymentId);                
                // The suffix is resolved against Base by standard relative-URI rules, so Base's
                // trailing slash matters: with Base ending in "/v1/" the result keeps
                // "/v1/api/online-payments/...", while with Base ending in "/v1" the last segment
                // is replaced and the result is "/api/online-payments/...".
                Uri uri = new Uri(baseuri, urlSuffix);
                String username = this._paymentApiSettings.Value.Credentials.Username;
                String password = this._paymentApiSettings.Value.Credentials.Password;

                // Only PData is sent, wrapped in an anonymous object so the body is a JSON object
                // whose single property is named "pData"; TransactionId, PaymentId and DebugTag
                // serve the URL and the log entries only.
                string requestBody = JsonConvert.SerializeObject(new {pData = model.PData});
                
                using (WebApiHelper webApiHelper = new WebApiHelper(username, password))
                {
                    var responseMessage = await webApiHelper.SendRequestAsync(uri, WebApiHelper.REQUEST_TYPE.POST, requestBody);
                    var result = await responseMessage.Content.ReadAsStringAsync();

                    if (responseMessage.IsSuccessStatusCode)
                    {
                        var successResponse = JsonConvert.DeserializeObject<SuccessResponseModel<FrictionlessGetModel>>(result);

                        _logger.LogInformation(
                            "Successfully authenticate frictionless 3d secure payment for transaction {TransactionId} and payment {PaymentId}",
                            model.TransactionId, model.PaymentId);

                        return successResponse.Data;
                    }

                    error = JsonConvert.DeserializeObject<ErrorResponseModel<FrictionlessGetModel>>(result).Error;
                    _logger.LogError("Failed to authenticate frictionless 3d secure payment for transaction {TransactionId} and payment {PaymentId} with error {Error}",
                        model.TransactionId, model.PaymentId, error.Message);
                }
            }
            catch (Exception e)
            {
                _logger.LogError(
                    e,
                    "Exception while authenticating frictionless 3d secure payment for transaction {TransactionId} and payment {PaymentId}",
                    model.TransactionId, model.PaymentId);
                throw new UnexpectedException("Unknown error occured on authenticate frictionless 3d secure payment", e);
            }

            // Thrown outside the try for the same reason as in CreatePaymentAsync, so the API's
            // message reaches the caller as FailedDependencyException rather than
            // UnexpectedException.
            if (error != null)
            {
                _logger.LogError(
                    "Server returned an error when attempting to authenticate frictionless 3d secure payment for transaction {TransactionId} and payment {PaymentId}: {@Error}",
                    model.TransactionId, model.PaymentId, error);

                throw new FailedDependencyException(error.Message);
            }

            throw new BadRequestException("Bad request.");
        }

        /// <summary>
        /// Authenticates the payment fallback.
        /// </summary>
        /// <param name="paymentId">The payment identifier.</param>
        /// <param name="model">The model.</param>
        /// <returns>PaymentGetModel.</returns>
        /// <exception cref="BadRequestException">Bad request.</exception>
        /// <exception cref="FailedDependencyException"></exception>
        public async Task<PaymentGetModel> AuthenticatePaymentFallbackAsync(long paymentId, AuthenticatePaymentFallbackModel model)
        {
            ErrorModel error;
            try
            {
                // Same template rule as the 3-D Secure call: the configured Fallback path must
                // contain {0} for the payment id, and Base plus that path must form an absolute
                // URI.
                string url = string.Format(this._paymentApiSettings.Value.Base + this._paymentApiSettings.Value.OnlinePayments.Fallback, paymentId);
                String username = this._paymentApiSettings.Value.Credentials.Username;
                String password = this._paymentApiSettings.Value.Credentials.Password;
                var serializedModel = JsonConvert.SerializeObject(model);
                using (WebApiHelper webAPIHelper = new WebApiHelper(username, password))
                {
                    var responseMessage = await webAPIHelper.SendRequestAsync(new Uri(url), WebApiHelper.REQUEST_TYPE.POST, serializedModel).ConfigureAwait(false);
                    var result = await responseMessage.Content.ReadAsStringAsync().ConfigureAwait(false);

                    if (responseMessage.IsSuccessStatusCode)
                    {
                        var successResponse = JsonConvert.DeserializeObject<SuccessResponseModel<PaymentGetModel>>(result);

                        _logger.LogInformation("Successfully authenticate 3d secure payment fallback {PaymentId} {@AuthenticatePaymentFallbackModel}", paymentId, model);

                        return successResponse.Data;
                    }

                    error = JsonConvert.DeserializeObject<ErrorResponseModel<PaymentGetModel>>(result).Error;
                    _logger.LogError("Failed to authenticate 3d secure payment fallback {PaymentId} {@AuthenticatePaymentFallbackModel} with error {Error}", paymentId, model, error.Message);
                }
            }
            catch (Exception ex) // When unexpected triggered while communitcating to payment api
            {
                // No log entry is written here; the details of a transport or parsing failure
                // travel only as the inner exception of the UnexpectedException.
                throw new UnexpectedException("Unknown error occured on authenticate payment fallback.", ex);
            }

            if (error != null) // When Payment api reasons failed to process
            {
                // This branch also writes no log; the API's error was already logged once inside
                // the try, together with the model.
                throw new FailedDependencyException(error.Message);
            }

            throw new BadRequestException("Bad request.");
        }


        /// <summary>
        /// Authenticates the payment challenge.
        /// </summary>
        /// <param name="paymentId">The payment identifier.</param>
        /// <param name="model">The model.</param>
        /// <returns>PaymentGetModel.</returns>
        /// <exception cref="BadRequestException">Bad request.</exception>
        /// <exception cref="FailedDependencyException"></exception>
        public async Task<PaymentGetModel> AuthenticatePaymentChallengeAsync(long paymentId, AuthenticationPaymentChallengeModel model)
        {
            ErrorModel error;
            try
            {
                // The Challenge path follows the same {0} rule; string.Format replaces every "{0}"
                // in Base plus Challenge, so for paymentId 42 each one becomes "42".
                string url = string.Format(this._paymentApiSettings.Value.Base + this._paymentApiSettings.Value.OnlinePayments.Challenge, paymentId);
                String username = this._paymentApiSettings.Value.Credentials.Username;
                String password = this._paymentApiSettings.Value.Credentials.Password;
                var serializedModel = JsonConvert.SerializeObject(model);
                using (WebApiHelper webAPIHelper = new WebApiHelper(username, password))
                {
                    var responseMessage = await webAPIHelper.SendRequestAsync(new Uri(url), WebApiHelper.REQUEST_TYPE.POST, serializedModel).ConfigureAwait(false);
                    var result = await responseMessage.Content.ReadAsStringAsync().ConfigureAwait(false);

                    if (responseMessage.IsSuccessStatusCode)
                    {
                        var successResponse = JsonConvert.DeserializeObject<SuccessResponseModel<PaymentGetModel>>(result);

                        _logger.LogInformation("Successfully authenticate 3d secure payment challenge {PaymentId} {@AuthenticationPaymentChallengeModel}", paymentId, model);

                        return successResponse.Data;
                    }

                    error = JsonConvert.DeserializeObject<ErrorResponseModel<PaymentGetModel>>(result).Error;
                    _logger.LogError("Failed to authenticate payment challenge {PaymentId} {@AuthenticationPaymentChallengeModel} with error {Error}", paymentId, model, error.Message);
                }
            }
            catch (Exception ex) // When unexpected triggered while communitcating to payment api
            {
                _logger.LogError(ex, "Exception while authenticating payment challenge {PaymentId} {@AuthenticationPaymentChallengeModel}", paymentId, model);
                throw new UnexpectedException("Unknown error occured on authenticate payment challenge.", ex);
            }

            if (error != null) // When Payment api reasons failed to process
            {
                _logger.LogError("Server returned an error when attempting to authenticate payment challenge {PaymentId}: {@Error}", paymentId, error);
                throw new FailedDependencyException(error.Message);
            }

            throw new BadRequestException("Bad request.");
        }

        /// <summary>
        /// Finalizes the payment.
        /// </summary>
        /// <param name="paymentId">The payment identifier.</param>
        /// <param name="model">The model.</param>
        /// <returns>PaymentGetModel.</returns>
        /// <exception cref="BadRequestException">Bad request.</exception>
        /// <exception cref="FailedDependencyException"></exception>
        public async Task<PaymentGetModel> FinalizePaymentAsync(long paymentId, FinalizePaymentModel model)
        {
            ErrorModel error;
            try
            {
                // The path here is fixed and joined with a separator of its own: all trailing
                // slashes on Base are stripped and exactly one "/" is added. For paymentId 42, a
                // Base ending in "/root", "/root/" or "/root//" gives
                // ".../root/api/online-payments/42/finalize" each time.
                string url = string.Format("{0}/api/online-payments/{1}/finalize", this._paymentApiSettings.Value.Base.TrimEnd('/'), paymentId);
                String username = this._paymentApiSettings.Value.Credentials.Username;
                String password = this._paymentApiSettings.Value.Credentials.Password;
                var serializedModel = JsonConvert.SerializeObject(model);
                using (WebApiHelper webAPIHelper = new WebApiHelper(username, password))
                {
                    var responseMessage = await webAPIHelper.SendRequestAsync(new Uri(url), WebApiHelper.REQUEST_TYPE.POST, serializedModel).ConfigureAwait(false);
                    var result = await responseMessage.Content.ReadAsStringAsync().ConfigureAwait(false);

                    if (responseMessage.IsSuccessStatusCode)
                    {
                        var successResponse = JsonConvert.DeserializeObject<SuccessResponseModel<PaymentGetModel>>(result);

                        _logger.LogInformation("Successfully finalized payment {PaymentId}", paymentId);

                        return successResponse.Data;
                    }

                    error = JsonConvert.DeserializeObject<ErrorResponseModel<PaymentGetModel>>(result).Error;
                    _logger.LogError("Failed to finalize payment {PaymentId} with error {Error}", paymentId, error.Message);
                }
            }
            catch (Exception ex) // When unexpected triggered while communitcating to payment api
            {
                _logger.LogError(ex, "Exception while finalizing payment {PaymentId}", paymentId);
                throw new UnexpectedException("Unknown error occured on finalize payment.", ex);
            }

            if (error != null) // When Payment api reasons failed to process
            {
                _logger.LogError("Server returned an error when attempting to finalize payment {PaymentId}: {@Error}", paymentId, error);
                throw new FailedDependencyException(error.Message);
            }

            throw new BadRequestException("Bad request.");
        }

        /// <summary>
        /// Gets by booking identifier.
        /// </summary>
        /// <param name="bookingId">The booking identifier.</param>
        /// <param name="IncludeTransactionType">The include transaction type.</param>
        /// <param name="IncludeType">The include type.</param>
        /// <param name="IncludeMethod">The include method.</param>
        /// <param name="IncludeStatus">The include status.</param>
        /// <param name="IncludeCCtype">The include cctype.</param>
        /// <param name="IncludeHistory">The include history.</param>
        /// <returns>List&lt;PaymentGetModel&gt;.</returns>
        /// <exception cref="BadRequestException">Bad request.</exception>
        /// <exception cref="FailedDependencyException"></exception>
        public async Task<List<PaymentGetModel>> GetByBookingIdAsync(
            long bookingId,
            bool? IncludeTransactionType = null,
            bool? IncludeType = null,
            bool? IncludeMethod = null,
            bool? IncludeStatus = null,
            bool? IncludeCCtype = null,
            bool? IncludeHistory = null)
        {
            ErrorModel error;
            try
            {
                // The query is assembled by hand: bookingId always comes first after "?", and each
                // flag that has a value is appended as "&Name=Value" in the fixed order below;
                // null flags are left out of the URL.
                StringBuilder uriBuilder = new StringBuilder();
                // nameof yields the parameter names verbatim, so the keys are "bookingId" and
                // PascalCase names such as "IncludeStatus". A "?" is added here, so the
                // GetByBookingId setting must not already hold one. For bookingId 7 with
                // IncludeStatus true and IncludeHistory false the query is
                // "?bookingId=7&IncludeStatus=True&IncludeHistory=False", because a bool formats
                // as True or False.
                uriBuilder.Append(string.Format("{0}{1}?{2}={3}", this._paymentApiSettings.Value.Base, this._paymentApiSettings.Value.Payments.GetByBookingId, nameof(bookingId), bookingId));
                
                // Values are inserted without escaping, which a long and a bool don't need.
                if (IncludeTransactionType.HasValue)
                    uriBuilder.Append(string.Format("&{0}={1}", nameof(IncludeTransactionType), IncludeTransactionType.Value));
                if (IncludeType.HasValue)
                    uriBuilder.Append(String.Format("&{0}={1}", nameof(IncludeType), IncludeType.Value));
                if (IncludeMethod.HasValue)
                    uriBuilder.Append(String.Format("&{0}={1}", nameof(IncludeMethod), IncludeMethod.Value));
                if (IncludeStatus.HasValue)
                    uriBuilder.Append(String.Format("&{0}={1}", nameof(IncludeStatus), IncludeStatus.Value));
                if (IncludeCCtype.HasValue)
                    uriBuilder.Append(String.Format("&{0}={1}", nameof(IncludeCCtype), IncludeCCtype.Value));
                if (IncludeHistory.HasValue)
                    uriBuilder.Append(String.Format("&{0}={1}", nameof(IncludeHistory), IncludeHistory.Value));

                Uri uri = new Uri(uriBuilder.ToString());
                String username = this._paymentApiSettings.Value.Credentials.Username;
                String password = this._paymentApiSettings.Value.Credentials.Password;
                using (WebApiHelper webAPIHelper = new WebApiHelper(username, password))
                {
                    // A GET carries no body, so null is passed as the content string; this call
                    // and the other reads write no log entry on success.
                    var responseMessage = await webAPIHelper.SendRequestAsync(uri, WebApiHelper.REQUEST_TYPE.GET, null);
                    var result = await responseMessage.Content.ReadAsStringAsync().ConfigureAwait(false);

                    if (responseMessage.IsSuccessStatusCode)
                    {
                        // The list is returned exactly as deserialized from the envelope's Data
                        // member, so its contents, an empty list or a null all come straight from
                        // the response.
                        var successResponse = JsonConvert.DeserializeObject<SuccessResponseModel<List<PaymentGetModel>>>(result);

                        return successResponse.Data;
                    }

                    error = JsonConvert.DeserializeObject<ErrorResponseModel<List<PaymentGetModel>>>(result).Error;
                    _logger.LogError("Failed to get booking by id {BookingId} with error {Error}", bookingId, error.Message);
                }
            }
            catch (Exception ex) // When unexpected triggered while communitcating to payment api
            {
                throw new UnexpectedException("Unknown error occured on get payments.", ex);
            }

            if (error != null) // When Payment api reasons failed to process
            {
                throw new FailedDependencyException(error.Message);
            }

            throw new BadRequestException("Bad request.");
        }


        /// <summary>
        /// Gets the by identifier.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="includeTransactionType">The include transaction type.</param>
        /// <param name="includeType">The include type.</param>
        /// <param name="includeMethod">The include method.</param>
        /// <param name="includeStatus">The include status.</param>
        /// <param name="includeCCtype">The include cctype.</param>
        /// <param name="includeHistory">The include history.</param>
        /// <returns>PaymentGetModel.</returns>
        /// <exception cref="BadRequestException">Bad request.</exception>
        /// <exception cref="FailedDependencyException"></exception>
        public async Task<PaymentGetModel> GetByIdAsync(
            long id,
            bool? includeTransactionType = null,
            bool? includeType = null,
            bool? includeMethod = null,
            bool? includeStatus = null,
            bool? includeCCtype = null,
            bool? includeHistory = null)
        {
            ErrorModel error;
            try
            {
                StringBuilder uriBuilder = new StringBuilder();
                // Here the id is a path segment, and the "?" is always added even when no flag
                // follows. Each present flag is then appended as "name=value&", with lowerCamel
                // names from nameof. For id 5 with includeType false and includeHistory true the
                // URL ends "/5?includeType=False&includeHistory=True&"; with no flags it ends
                // "/5?".
                uriBuilder.Append(string.Format("{0}{1}/{2}?", this._paymentApiSettings.Value.Base, this._paymentApiSettings.Value.Payments.GetById, id));

                if (includeTransactionType.HasValue)
                    uriBuilder.Append(string.Format("{0}={1}&", nameof(includeTransactionType), includeTransactionType.Value));
                if (includeType.HasValue)
                    uriBuilder.Append(String.Format("{0}={1}&", nameof(includeType), includeType.Value));
                if (includeMethod.HasValue)
                    uriBuilder.Append(String.Format("{0}={1}&", nameof(includeMethod), includeMethod.Value));
                if (includeStatus.HasValue)
                    uriBuilder.Append(String.Format("{0}={1}&", nameof(includeStatus), includeStatus.Value));
                if (includeCCtype.HasValue)
                    uriBuilder.Append(String.Format("{0}={1}&", nameof(includeCCtype), includeCCtype.Value));
                if (includeHistory.HasValue)
                    uriBuilder.Append(String.Format("{0}={1}&", nameof(includeHistory), includeHistory.Value));

                Uri uri = new Uri(uriBuilder.ToString());
                String username = this._paymentApiSettings.Value.Credentials.Username;
                String password = this._paymentApiSettings.Value.Credentials.Password;
                using (WebApiHelper webAPIHelper = new WebApiHelper(username, password))
                {
                    var responseMessage = await webAPIHelper.SendRequestAsync(uri, WebApiHelper.REQUEST_TYPE.GET, null);
                    var result = await responseMessage.Content.ReadAsStringAsync().ConfigureAwait(false);

                    if (responseMessage.IsSuccessStatusCode)
                    {
                        var successResponse = JsonConvert.DeserializeObject<SuccessResponseModel<PaymentGetModel>>(result);

                        return successResponse.Data;
                    }

                    error = JsonConvert.DeserializeObject<ErrorResponseModel<PaymentGetModel>>(result).Error;
                    _logger.LogError("Failed to get payment by id {PaymentId} with error {Error}", id, error.Message);
                }
            }
            catch (Exception ex) // When unexpected triggered while communitcating to payment api
            {
                throw new UnexpectedException("Unknown error occured on get payment.", ex);
            }

            if (error != null) // When Payment api reasons failed to process
            {
                throw new FailedDependencyException(error.Message);
            }

            throw new BadRequestException("Bad request.");
        }

        /// <summary>
        /// Gets the list asynchronous.
        /// </summary>
        /// <param name="bookingId">The booking identifier.</param>
        /// <param name="includeTransactionType">The include transaction type.</param>
        /// <param name="includeType">The include type.</param>
        /// <param name="includeMethod">The include method.</param>
        /// <param name="includeStatus">The include status.</param>
        /// <param name="includeCCtype">The include cctype.</param>
        /// <param name="includeHistory">The include history.</param>
        /// <param name="transactionId">The transaction identifier.</param>
        /// <returns>List&lt;PaymentGetModel&gt;.</returns>
        /// <exception cref="BadRequestException">Bad request.</exception>
        /// <exception cref="FailedDependencyException"></exception>
        public async Task<List<PaymentGetModel>> GetListAsync(long? bookingId = null, bool? includeTransactionType = null, bool? includeType = null, bool? includeMethod = null, bool? includeStatus = null, bool? includeCCtype = null, bool? includeHistory = null, string transactionId = null)
        {
            ErrorModel error;
            try
            {
                // Starts from the Payments.GetById path with no id and adds every filter as a
                // query parameter, so the request may carry a booking filter, a transaction
                // filter, both or neither.
                string url = this._paymentApiSettings.Value.Base + this._paymentApiSettings.Value.Payments.GetById;

                // QueryHelpers.AddQueryString appends with "?" for the first parameter and "&"
                // after that, and URL-encodes names and values; each flag is formatted by
                // string.Format as "True" or "False".
                if (includeTransactionType.HasValue)
                    url = QueryHelpers.AddQueryString(url, new Dictionary<string, string>() { { nameof(includeTransactionType), string.Format("{0}", includeTransactionType.Value) } });
                if (includeType.HasValue)
                    url = QueryHelpers.AddQueryString(url, new Dictionary<string, string>() { { nameof(includeType), string.Format("{0}", includeType.Value) } });
                if (includeMethod.HasValue)
                    url = QueryHelpers.AddQueryString(url, new Dictionary<string, string>() { { nameof(includeMethod), string.Format("{0}", includeMethod.Value) } });
                if (includeStatus.HasValue)
                    url = QueryHelpers.AddQueryString(url, new Dictionary<string, string>() { { nameof(includeStatus), string.Format("{0}", includeStatus.Value) } });
                if (includeCCtype.HasValue)
                    url = QueryHelpers.AddQueryString(url, new Dictionary<string, string>() { { nameof(includeCCtype), string.Format("{0}", includeCCtype.Value) } });
                if (includeHistory.HasValue)
                    url = QueryHelpers.AddQueryString(url, new Dictionary<string, string>() { { nameof(includeHistory), string.Format("{0}", includeHistory.Value) } });
                // transactionId is added only when it has non-whitespace text; AddQueryString
                // encodes it, so characters such as spaces or "&" stay inside the value instead of
                // splitting the query.
                if (!String.IsNullOrWhiteSpace(transactionId))
                    url = QueryHelpers.AddQueryString(url, new Dictionary<string, string>() { { nameof(transactionId), transactionId } });
                // bookingId is appended last. For bookingId 7, includeStatus true and
                // transactionId "T1" the query is
                // "?includeStatus=True&transactionId=T1&bookingId=7".
                if (bookingId != null)
                    url = QueryHelpers.AddQueryString(url, new Dictionary<string, string>() { { nameof(bookingId), string.Format("{0}", bookingId) } });

                // The finished string must be an absolute URI; a Base or path that doesn't give
                // one throws here and is reported as UnexpectedException.
                Uri uri = new Uri(url);
                String username = this._paymentApiSettings.Value.Credentials.Username;
                String password = this._paymentApiSettings.Value.Credentials.Password;
                using (WebApiHelper webAPIHelper = new WebApiHelper(username, password))
                {
                    var responseMessage = await webAPIHelper.SendRequestAsync(uri, WebApiHelper.REQUEST_TYPE.GET, null);
                    var result = await responseMessage.Content.ReadAsStringAsync().ConfigureAwait(false);

                    if (responseMessage.IsSuccessStatusCode)
                    {
                        var successResponse = JsonConvert.DeserializeObject<SuccessResponseModel<List<PaymentGetModel>>>(result);

                        return successResponse.Data;
                    }

                    error = JsonConvert.DeserializeObject<ErrorResponseModel<List<PaymentGetModel>>>(result).Error;
                    _logger.LogError("Failed to get payment list by bookingId {BookingId} with error {Error}", bookingId, error.Message);
                }
            }
            catch (Exception ex) // When unexpected triggered while communitcating to payment api
            {
                throw new UnexpectedException("Unknown error occured on get payments.", ex);
            }

            if (error != null) // When Payment api reasons failed to process
            {
                throw new FailedDependencyException(error.Message);
            }

            throw new BadRequestException("Bad request.");
        }

        /// <summary>
        /// Creates the offline payment.
        /// </summary>
        /// <param name="paymentCreateModel">The payment create model.</param>
        /// <returns>PaymentGetModel.</returns>
        /// <exception cref="BadRequestException">Bad request.</exception>
        /// <exception cref="FailedDependencyException"></exception>
        public async Task<PaymentGetModel> CreateOfflinePaymentAsync(PaymentCreateModel paymentCreateModel)
        {
            ErrorModel error;
            try
            {
                // Offline payments are POSTed to the same configured Payments.GetByBookingId path
                // that GetByBookingIdAsync reads with GET, joined to Base without an added slash.
                Uri uri = new Uri(this._paymentApiSettings.Value.Base + this._paymentApiSettings.Value.Payments.GetByBookingId);
                String username = this._paymentApiSettings.Value.Credentials.Username;
                String password = this._paymentApiSettings.Value.Credentials.Password;
                // The create model is serialized as given; unlike CreatePaymentAsync, nothing from
                // configuration or an HTTP request is added to it.
                String requestBody = JsonConvert.SerializeObject(paymentCreateModel);
                using (WebApiHelper webAPIHelper = new WebApiHelper(username, password))
                {
                    var responseMessage = await webAPIHelper.SendRequestAsync(uri, WebApiHelper.REQUEST_TYPE.POST, requestBody).ConfigureAwait(false);
                    var result = await responseMessage.Content.ReadAsStringAsync().ConfigureAwait(false);

                    if (responseMessage.IsSuccessStatusCode)
                    {
                        var successResponse = JsonConvert.DeserializeObject<SuccessResponseModel<PaymentGetModel>>(result);

                        // Success is logged with the sanitized model, the same form the failure
                        // log below uses.
                        _logger.LogInformation("Successfully created offline payment {@PaymentCreateModel}", paymentCreateModel.SanitizeForLog());

                        return successResponse.Data;
                    }

                    error = JsonConvert.DeserializeObject<ErrorResponseModel<PaymentGetModel>>(result).Error;
                    _logger.LogError("Failed to create offline payment {@PaymentCreateModel} with error {Error}", paymentCreateModel.SanitizeForLog(), error.Message);
                }
            }
            catch (Exception ex) // When unexpected triggered while communitcating to payment api
            {
                // As in the fallback call, the exception is wrapped without a log entry here; its
                // details travel as the inner exception.
                throw new UnexpectedException("Unknown error occured on create payment.", ex);
            }

            // Kept outside the try so the API's error message reaches the caller as
            // FailedDependencyException, not rewrapped by the catch above.
            if (error != null) // When Payment api reasons failed to process
            {
                throw new FailedDependencyException(error.Message);
            }

            throw new BadRequestException("Bad request.");
        }
    }
}
