using System;

namespace Torvovex.Utilities.PaymentWidget.Extensions
{
    public static class Base64Extensions
    {
        /// <summary>
        /// Converts a byte[] into a Base64 encoded string that is safe to include in the path of a URL.
        /// </summary>
        /// <param name="bytes">Bytes to convert into a Base64 string</param>
        /// <returns>Base64 string suitable for usage as part of a URL path</returns>
        public static string ToBase64UrlSafe(this ReadOnlySpan<byte> bytes)
        {
            return Convert.ToBase64String(bytes)
                .TrimEnd('=')
                .Replace('+', '-')
                .Replace('/', '_');
        }

        /// <summary>
        /// Converts a byte[] into a Base64 encoded string that is safe to include in the path of a URL.
        /// </summary>
        /// <param name="bytes">Bytes to convert into a Base64 string</param>
        /// <returns>Base64 string suitable for usage as part of a URL path</returns>
        public static string ToBase64UrlSafe(this byte[] bytes) => ((ReadOnlySpan<byte>)bytes.AsSpan()).ToBase64UrlSafe();

        /// <summary>
        /// Converts the Base64 URL safe string back into a byte[].
        /// </summary>
        /// <param name="base64UrlSafe">Base64 URl safe value to convert back into a byte[]</param>
        /// <returns>bytes represented by the Base64 URL safe value</returns>
        public static byte[] FromBase64UrlSafe(this string base64UrlSafe)
        {
            var value = base64UrlSafe.Replace('-', '+')
                .Replace('_', '/');

            switch (value.Length % 4)
            {
                case 2:
                    value += "==";
                    break;

                case 3:
                    value += "=";
                    break;
            }

            return Convert.FromBase64String(value);
        }
    }
}
