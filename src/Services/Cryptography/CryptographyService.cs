/*
 * Encrypts and authenticates byte payloads into a three-part dotted text token, and reverses it,
 * with a key string as the only secret. Both directions derive the same two 16-byte keys from that
 * string because the salt and iteration count are fixed. The first key drives AES in CBC mode, and
 * the second computes an HMAC-SHA1 over the IV followed by the ciphertext. Decryption checks that
 * tag before decrypting, so a token altered in any part is refused with a CryptographicException.
 */
using Torvovex.Utilities.PaymentWidget.Extensions;
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Torvovex.Utilities.PaymentWidget.Services.Cryptography
{
    public class CryptographyService : ICryptographyService
    {
        public string EncryptUrlSafe(string key, byte[] payload)
        {
            if (payload.Length == 0)
            {
                throw new ArgumentException(message: "Payload length must be greater than 0", paramName: nameof(payload));
            }

            // A fresh random 16-byte IV, matching the AES block size, is drawn on every call, so
            // the same payload and key give a different token each time.
            byte[] iv = GenerateIv(16);

            var (encryptionKey, signingKey) = DeriveEncryptionAndSigningKeys(key);

            var ciphertext = EncryptAes256Cbc(encryptionKey, iv, payload);

            // The tag covers the IV as well as the ciphertext, so swapping in another IV fails
            // verification.
            var signature = GetHmacSha1Signature(signingKey, iv.Concat(ciphertext).ToArray());

            var encrypted = SerializeCiphertext(iv, ciphertext, signature);

            return encrypted;
        }

        public byte[] DecryptUrlSafe(string key, string blob)
        {
            var (encryptionKey, signingKey) = DeriveEncryptionAndSigningKeys(key);

            var (iv, ciphertext, signature) = DeserializeCiphertext(blob);

            var ourSignature = GetHmacSha1Signature(signingKey, iv.Concat(ciphertext).ToArray());

            if (!ourSignature.SequenceEqual(signature))
            {
                throw new CryptographicException(message: "Signature mismatch");
            }

            var result = DecryptAes256Cbc(encryptionKey, iv, ciphertext);

            return result;
        }

        private static byte[] GenerateIv(int sizeBytes)
        {
            var result = new byte[sizeBytes];

            RandomNumberGenerator.Fill(result);

            return result;
        }

        /// <summary>
        /// Uses the default PKCS7 padding, so the output length is the payload length rounded up to
        /// the next 16 bytes, with a whole extra block on an exact fit. For example, 20 bytes give
        /// 32 and 16 bytes also give 32. The 16-byte key passed in sets a 128-bit key size.
        /// </summary>
        private static byte[] EncryptAes256Cbc(
            byte[] key,
            ReadOnlySpan<byte> iv,
            ReadOnlySpan<byte> payload)
        {
            using Aes aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Key = key;
            aes.IV = iv.ToArray();

            using var ms = new MemoryStream();
            using var cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write);

            cs.Write(payload.ToArray(), offset: default, payload.Length);
            cs.FlushFinalBlock();

            var result = ms.ToArray();

            return result;
        }

        private static byte[] DecryptAes256Cbc(
            byte[] key,
            ReadOnlySpan<byte> iv,
            ReadOnlySpan<byte> payload)
        {
            using Aes aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Key = key;
            aes.IV = iv.ToArray();

            using var ms = new MemoryStream();
            using var cs = new CryptoStream(ms, aes.CreateDecryptor(), CryptoStreamMode.Write);

            cs.Write(payload.ToArray(), offset: default, payload.Length);
            // FlushFinalBlock removes the padding and throws a CryptographicException if the
            // padding is malformed.
            cs.FlushFinalBlock();

            var result = ms.ToArray();

            return result;
        }

        private static byte[] GetHmacSha1Signature(byte[] signingKey, ReadOnlySpan<byte> payload)
        {
            using var hmac = new HMACSHA1();
            // Setting Key replaces the random key that the parameterless constructor generates.
            // The resulting tag is 20 bytes long.
            hmac.Key = signingKey;

            var result = hmac.ComputeHash(payload.ToArray());

            return result;
        }

        private static byte[] DeriveKey(string key, int keyLength, int iterationCount = 1000)
        {
            var salt = Encoding.UTF8.GetBytes("SALT_PLACEHOLDER");

            using var rfc2898DeriveBytes = new Rfc2898DeriveBytes(key, salt, iterationCount, HashAlgorithmName.SHA256);

            return rfc2898DeriveBytes.GetBytes(keyLength);
        }

        private static (byte[], byte[]) DeriveEncryptionAndSigningKeys(string key)
        {
            // PBKDF2 with SHA-256, 1000 iterations and a constant salt yields 32 bytes. Bytes 0 to
            // 15 become the encryption key and bytes 16 to 31 the signing key.
            var derivedKey = DeriveKey(key, keyLength: 32);

            var encryptionKey = derivedKey[..16];
            var signingKey = derivedKey[16..];

            return (encryptionKey, signingKey);
        }

        private static string SerializeCiphertext(
            ReadOnlySpan<byte> iv,
            ReadOnlySpan<byte> ciphertext,
            ReadOnlySpan<byte> tag)
        {
            var ivBase64 = iv.ToBase64UrlSafe();
            var ciphertextBase64 = ciphertext.ToBase64UrlSafe();
            var tagBase64 = tag.ToBase64UrlSafe();


            // The parts are ordered IV, tag, ciphertext, which is not the argument order.
            // DeserializeCiphertext reads them back in this same order.
            var blob = $"{ivBase64}.{tagBase64}.{ciphertextBase64}";

            return blob;
        }

        private static (byte[] iv, byte[] ciphertext, byte[] signature) DeserializeCiphertext(
            string blob)
        {
            // Splits into at most three parts, and fewer than three is rejected. Any further dots
            // stay inside the ciphertext part.
            var parts = blob.Split('.', 3);

            if (parts.Length != 3)
            {
                throw new ArgumentException(message: "Bad encrypted message structure", paramName: nameof(blob));
            }

            var iv = parts[0].FromBase64UrlSafe();
            var signature = parts[1].FromBase64UrlSafe();
            var ciphertext = parts[2].FromBase64UrlSafe();

            return (iv, ciphertext, signature);
        }

    }
}
