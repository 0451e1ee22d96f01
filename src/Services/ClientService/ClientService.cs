/*
 * Fetches agent and customer records by id from the remote client API. Each method appends the id
 * to its configured path, sends a GET through a WebApiHelper built with the configured API
 * credentials, and returns the Data of the success envelope. Any exception inside the request
 * becomes UnexpectedException. A parsed error message becomes FailedDependencyException, and an
 * error envelope without an error object becomes BadRequestException.
 */
using Torvovex.Utilities.PaymentWidget.Configurations;
using Torvovex.Utilities.PaymentWidget.Exceptions;
using Torvovex.Utilities.PaymentWidget.Helpers;
using Torvovex.Utilities.PaymentWidget.Models;
using Torvovex.Utilities.PaymentWidget.Models.ClientApi.Agent;
using Torvovex.Utilities.PaymentWidget.Models.ClientApi.Customer;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace Torvovex.Utilities.PaymentWidget.Services.ClientService
{
    public class ClientService : IClientService
    {
        private readonly ClientServiceUrls _clientServiceUrls;

        public ClientService()
        {
            _clientServiceUrls = new ClientServiceUrls();
        }

        public async Task<AgentGetModel> GetAgentAsync(long id)
        {
            ErrorModel error;
            try
            {
                // The id is appended straight after the GetAgent path with no separator, so any
                // slash must already be part of the configured path. For example, a path ending in
                // "agents/" with id 7 gives .../agents/7. If the combined text is not a valid
                // absolute URI, the Uri constructor throws and the call surfaces as
                // UnexpectedException.
                var url = new Uri(string.Format("{0}{1}{2}", _clientServiceUrls.Base, _clientServiceUrls.GetAgent, id));

                var apiUsername = _clientServiceUrls.APIUsername;
                var apiPassword = _clientServiceUrls.APIPassword;

                using (var webAPIHelper = new WebApiHelper(apiUsername: apiUsername, apiPassword: apiPassword))
                {
                    var responseMessage = await webAPIHelper.SendRequestAsync(
                        url: url,
                        webReqType: WebApiHelper.REQUEST_TYPE.GET);
                    var stringResponse = await responseMessage.Content.ReadAsStringAsync().ConfigureAwait(false);
                    if (responseMessage.IsSuccessStatusCode)
                    {
                        var result = JsonConvert.DeserializeObject<SuccessResponseModel<AgentGetModel>>(stringResponse);
                        return result.Data;
                    }

                    else
                    {
                        // Error stays null when the body has no error object, which leads to
                        // BadRequestException below. A body that deserializes to null throws here
                        // instead and surfaces as UnexpectedException.
                        error = JsonConvert.DeserializeObject<ErrorResponseModel<AgentGetModel>>(stringResponse).Error;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new UnexpectedException("Unknown error occured on getting agent info.", ex);
            }

            // Reached only after a non-success status, because a success returns and any failure
            // inside the try is rethrown as UnexpectedException.
            if (error != null)
            {
                throw new FailedDependencyException(error.Message);
            }
            else
            {
                throw new BadRequestException("Bad request.");
            }
        }

        public async Task<CustomerGetModel> GetCustomerAsync(long id)
        {
            ErrorModel error;
            try
            {
                // Built the same way as the agent URL, with the id placed directly after the
                // GetCustomer path and no separator between them.
                var url = new Uri(string.Format("{0}{1}{2}", _clientServiceUrls.Base, _clientServiceUrls.GetCustomer, id));

                var apiUsername = _clientServiceUrls.APIUsername;
                var apiPassword = _clientServiceUrls.APIPassword;
                using (var webAPIHelper = new WebApiHelper(apiUsername: apiUsername, apiPassword: apiPassword))
                {
                    var responseMessage = await webAPIHelper.SendRequestAsync(
                        url: url,
                        webReqType: WebApiHelper.REQUEST_TYPE.GET);
                    var stringResponse = await responseMessage.Content.ReadAsStringAsync().ConfigureAwait(false);
                    if (responseMessage.IsSuccessStatusCode)
                    {
                        var result = JsonConvert.DeserializeObject<SuccessResponseModel<CustomerGetModel>>(stringResponse);
                        return result.Data;
                    }

                    else
                    {
                        // Same mapping as for agents: a missing error object leads to
                        // BadRequestException, and a null deserialization throws here and becomes
                        // UnexpectedException.
                        error = JsonConvert.DeserializeObject<ErrorResponseModel<CustomerGetModel>>(stringResponse).Error;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new UnexpectedException("Unknown error occured on getting customer info.", ex);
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
