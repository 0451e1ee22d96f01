/*
 * Wraps the remote booking API: it creates a booking by POSTing its JSON, and it fetches one by id
 * with optional include flags and then attaches the booking's agent or customer from the client
 * service. Both calls build the URL from BookingServiceUrls and send it through a WebApiHelper
 * holding the configured API credentials. On success they return the Data of the success envelope;
 * otherwise they read the Error of the error envelope. Any exception inside the request becomes
 * UnexpectedException, a parsed error becomes FailedDependencyException with its message, and an
 * error envelope without an error becomes BadRequestException.
 */
using System;
using System.Text;
using Torvovex.Utilities.PaymentWidget.Configurations;
using Torvovex.Utilities.PaymentWidget.Exceptions;
using Torvovex.Utilities.PaymentWidget.Helpers;
using Torvovex.Utilities.PaymentWidget.Models;
using Torvovex.Utilities.PaymentWidget.Models.BookingApi.Booking;
using Newtonsoft.Json;
using System.Threading.Tasks;
using Torvovex.Utilities.PaymentWidget.Models.ClientApi.Agent;
using Torvovex.Utilities.PaymentWidget.Models.ClientApi.Customer;
using Torvovex.Utilities.PaymentWidget.Services.ClientService;

namespace Torvovex.Utilities.PaymentWidget.Services.Booking
{
    public class BookingService : IBookingService
    {
        private readonly BookingServiceUrls _bookingServiceUrls;
        private readonly IClientService _clientService;
        private readonly Messages _messages;

        /// <summary>
        /// Builds its own settings and client service instead of receiving them, so every
        /// BookingService instance carries its own ClientService.
        /// </summary>
        public BookingService()
        {
            _bookingServiceUrls = new BookingServiceUrls();
            _messages = new Messages();
            _clientService = new ClientService.ClientService();
        }

        public async Task<BookingGetModel> CreateBookingAsync(BookingCreateModel bookingCreateModel)
        {
            // Declared outside the try so the code after it can choose which exception to throw.
            // Every path that reaches that code has assigned it in the else branch.
            ErrorModel error;
            try
            {
                var url = new Uri(_bookingServiceUrls.Base + _bookingServiceUrls.Crud);
                var apiUsername = _bookingServiceUrls.APIUsername;
                var apiPassword = _bookingServiceUrls.APIPassword;
                var body = JsonConvert.SerializeObject(bookingCreateModel);
                using (var webAPIHelper = new WebApiHelper(apiUsername: apiUsername, apiPassword: apiPassword))
                {
                    var responseMessage = await webAPIHelper.SendRequestAsync(
                        url: url,
                        webReqType: WebApiHelper.REQUEST_TYPE.POST,
                        body: body).ConfigureAwait(false);
                    var stringResponse = await responseMessage.Content.ReadAsStringAsync().ConfigureAwait(false);
                    if (responseMessage.IsSuccessStatusCode)
                    {
                        // A body that deserializes to null makes result.Data throw, and the catch
                        // turns that into UnexpectedException.
                        var result = JsonConvert.DeserializeObject<SuccessResponseModel<BookingGetModel>>(stringResponse);
                        return result.Data;
                    }

                    else
                    {
                        // If the failure body lacks an error object, Error is null and the call
                        // ends in BadRequestException. An empty body makes DeserializeObject
                        // return null, so .Error throws and surfaces as UnexpectedException.
                        error = JsonConvert.DeserializeObject<ErrorResponseModel<BookingGetModel>>(stringResponse).Error;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new UnexpectedException("Unknown error occured on create booking.", ex);
            }

            if (error != null)
            {
                throw new FailedDependencyException(error.Message);
            }
            else
            {
                throw new BadRequestException("Bad request.");
            }

        }

        public async Task<BookingGetModel> GetBookingAsync(long id,
            bool? includePackages = null,
            bool? includeOrders = null,
            bool? includeHistory = null,
            bool? includeBalance = null,
            bool? includeSegments = null,
            bool? includeTasks = null,
            bool? includeTotalPrice = null)
        {
            ErrorModel error;
            try
            {
                var sb = new StringBuilder();
                // The URL always ends in "?", and each non-null flag appends "name=Value&" with
                // bools written as True or False. For example, id 42 with includeOrders true and
                // includeTasks false gives {Base}{Crud}/42?includeOrders=True&includeTasks=False&,
                // and with no flags the URL ends in "/42?".
                sb.Append(string.Format("{0}{1}/{2}?", _bookingServiceUrls.Base, _bookingServiceUrls.Crud, id));
                if (includePackages != null)
                {
                    sb.Append(string.Format("{0}={1}&", "includePackages", includePackages.Value));
                }
                if (includeOrders != null)
                {
                    sb.Append(string.Format("{0}={1}&", "includeOrders", includeOrders.Value));
                }
                if (includeHistory != null)
                {
                    sb.Append(string.Format("{0}={1}&", "includeHistory", includeHistory.Value));
                }
                if (includeBalance != null)
                {
                    sb.Append(string.Format("{0}={1}&", "includeBalance", includeBalance.Value));
                }
                if (includeSegments != null)
                {
                    sb.Append(string.Format("{0}={1}&", "includeSegments", includeSegments.Value));
                }
                if (includeTasks != null)
                {
                    sb.Append(string.Format("{0}={1}&", "includeTasks", includeTasks.Value));
                }
                if (includeTotalPrice != null)
                {
                    sb.Append(string.Format("{0}={1}&", "includeTotalPrice", includeTotalPrice.Value));
                }
                var url = new Uri(sb.ToString());
                var apiUsername = _bookingServiceUrls.APIUsername;
                var apiPassword = _bookingServiceUrls.APIPassword;
                using (var webAPIHelper = new WebApiHelper(apiUsername: apiUsername, apiPassword: apiPassword))
                {
                    var responseMessage = await webAPIHelper.SendRequestAsync(
                        url: url,
                        webReqType: WebApiHelper.REQUEST_TYPE.GET);
                    var stringResponse = await responseMessage.Content.ReadAsStringAsync();
                    if (responseMessage.IsSuccessStatusCode)
                    {
                        var success = JsonConvert.DeserializeObject<SuccessResponseModel<BookingGetModel>>(stringResponse);
                        var booking = success.Data;

                        // Enrichment is best effort: any failure, including exceptions thrown by
                        // the client service, is swallowed and the booking is returned without
                        // Agent or Customer. A null booking also reaches this catch through the
                        // AgentId access and is returned as null.
                        try
                        {
                            // An agent takes precedence, and the customer is fetched only when
                            // AgentId is null, so at most one of the two gets filled.
                            if (booking.AgentId != null)
                            {
                                booking.Agent = await _clientService.GetAgentAsync(booking.AgentId.Value);
                            }
                            else if (booking.CustomerId != null)
                            {
                                booking.Customer = await _clientService.GetCustomerAsync(booking.CustomerId.Value);
                            }
                        }
                        catch {}

                        return booking;
                    }

                    else
                    {
                        error = JsonConvert.DeserializeObject<ErrorResponseModel<BookingGetModel>>(stringResponse).Error;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new UnexpectedException("Unknown error occured on get booking.", ex);
            }

            if (error != null)
            {
                throw new FailedDependencyException(error.Message);
            }
            else
            {
                throw new BadRequestException("Bad request.");
            }
        }
    }
}
