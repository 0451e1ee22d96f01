/*
 * Base for settings classes that each load an IConfiguration into a protected property.
 */
using Microsoft.Extensions.Configuration;

namespace Torvovex.Utilities.PaymentWidget.Configurations
{
    abstract class ConfigGetter
    {
        protected IConfiguration Configuration { get; set; }
    }
}
