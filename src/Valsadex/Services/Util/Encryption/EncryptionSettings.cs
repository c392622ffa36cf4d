/*
 * Key text whose UTF-8 bytes key the Encryptor's HMAC.
 */
namespace Valsadex.Services.Util.Encryption
{
    public class EncryptionSettings
    {
        public string Key { get; set; }
    }
}
