/*
 * Declares async sign-in by password or by mobile number with an OTP, both returning
 * UserTokenModel.
 */
using TaltaVel.Middleware;

namespace TaltaVel.Security
{
    public interface IAuthenticationService
    {
        Task<UserTokenModel> AuthenticateUser(string username, string password);
        Task<UserTokenModel> AuthenticateByMobileOTP(string mobileNumber, int otp);
    }
}
