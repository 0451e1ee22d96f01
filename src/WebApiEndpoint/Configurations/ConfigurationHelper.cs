/*
 * Reads appsettings.json from the application's base directory, which must exist, then environment
 * variables, whose values win for matching keys because they are added later.
 */
using System;
using Microsoft.Extensions.Configuration;

namespace Torvovex.Utilities.PaymentWidget
{
    public static class ConfigurationHelper
    {
        public static IConfiguration GetConfiguration()
        {
            return new ConfigurationBuilder()
                .SetBasePath(AppContext.BaseDirectory)
                .AddJsonFile("appsettings.json")
                .AddEnvironmentVariables()
                .Build();
        }
    }
}
