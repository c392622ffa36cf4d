/*
 * One-way text transform that UserService uses on passwords.
 */
namespace Valsadex.Services.Util.Encryption
{
    public interface IEncryptor
    {
        string Encrypt(string text);
    }
}
