/*
 * The same text and key always give the same output, so stored values are compared by hashing
 * again.
 */
using System.Security.Cryptography;
using System.Text;

namespace Valsadex.Services.Util.Encryption
{
    // One-way: a keyed HMAC-SHA256 of the text, in Base64.
    public class Encryptor : IEncryptor
    {
        private readonly byte[] key;

        public Encryptor(EncryptionSettings settings)
        {
            key = Encoding.UTF8.GetBytes(settings.Key);
        }

        public string Encrypt(string text)
        {
            // Null is hashed as empty text, so null and "" give the same result.
            return Convert.ToBase64String(HMACSHA256.HashData(key, Encoding.UTF8.GetBytes(text ?? string.Empty)));
        }
    }
}
