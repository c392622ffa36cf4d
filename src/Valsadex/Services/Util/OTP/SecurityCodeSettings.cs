/*
 * Minutes a one-time code stays valid after it is issued.
 */
namespace Valsadex.Services.Util.OTP
{
    public class SecurityCodeSettings
    {
        public int ValidMinutes { get; set; }
    }
}
