/*
 * Shapes a success flag with optional error text and code for System.Text.Json output.
 */
using System.Text.Json.Serialization;

namespace Torvovex.Utilities.PaymentWidget.Models.Recaptcha
{
    public class SignupResponse
    {
        public bool Success { get; set; }
        /// <summary>
        /// WhenWritingDefault drops Error from the output while it is null, and ErrorCode below
        /// behaves the same.
        /// </summary>
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Error { get; set; }
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string ErrorCode { get; set; }
    }
}
