/*
 * Sign-in input for the one-time code path: a mobile number and its code.
 */
namespace TaltaVel.Security
{
    public class MobileNumberTokenRequestModel
    {
        public string MobileNumber { get; set; }
        public int OTP { get; set; }
    }
}
