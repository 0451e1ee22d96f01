/*
 * Maps a JSON verification reply onto typed properties through Newtonsoft.Json, where each
 * JsonProperty attribute names the JSON key that a property reads.
 */
using Newtonsoft.Json;
using System;

namespace Torvovex.Utilities.PaymentWidget.Models.Recaptcha
{
    public class ReCaptchaResponse
    {
        [JsonProperty("success")]
        public bool Success { get; set; }

        [JsonProperty("score")]
        public float Score { get; set; }

        [JsonProperty("action")]
        public string Action { get; set; }

        /// <summary>
        /// Newtonsoft parses the challenge_ts text into a DateTime.
        /// </summary>
        [JsonProperty("challenge_ts")]
        public DateTime ChallengeTs { get; set; }

        [JsonProperty("hostname")]
        public string HostName { get; set; }

        /// <summary>
        /// The hyphenated key error-codes needs this attribute because it is not a valid C#
        /// identifier.
        /// </summary>
        [JsonProperty("error-codes")]
        public string[] ErrorCodes { get; set; }
    }
}
