/*
 * Holds an agent's numeric identifier and its display name.
 */
namespace Torvovex.Utilities.PaymentWidget.Models.ClientApi.Agent
{
    public class AgentGetModel
    {
        public long Id { get; set; }

        public string Name { get; set; }
    }
}
