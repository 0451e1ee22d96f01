/*
 * Contract for fetching one customer or one agent by numeric id, each returned asynchronously as
 * its own model type.
 */
using System.Threading.Tasks;

using Torvovex.Utilities.PaymentWidget.Models.ClientApi.Agent;
using Torvovex.Utilities.PaymentWidget.Models.ClientApi.Customer;

namespace Torvovex.Utilities.PaymentWidget.Services.ClientService
{
    public interface IClientService
    {
        Task<CustomerGetModel> GetCustomerAsync(long id);

        Task<AgentGetModel> GetAgentAsync(long id);
    }
}
