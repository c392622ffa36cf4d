/*
 * Texts six-digit one-time codes to mobile numbers that belong to a user, stores each code with an
 * expiry, and accepts each stored code once.
 */
using System.Security.Cryptography;
using Valsadex.Data.API;
using Valsadex.Domain.Models;
using Valsadex.Services.Util.OTP;

namespace Valsadex.Services
{
    public class SecurityCodeService(ISecurityCodeRepository securityCodeRepository, IUserRepository userRepository, SMSService smsService, SecurityCodeSettings settings)
    {
        public async Task SendOTP(string mobileNumber)
        {
            // An unknown number returns quietly, storing and sending nothing, so the caller sees
            // the same outcome as for a known number.
            if ((await userRepository.Count(x => x.MobileNumber == mobileNumber)) == 0)
                return;

            // GetInt32's upper bound is exclusive, so codes run from 100000 to 999999 and always
            // have six digits. Expires is ValidMinutes after the current UTC time.
            var code = new SecurityCode
            {
                MobileNumber = mobileNumber,
                Code = RandomNumberGenerator.GetInt32(100000, 1000000),
                Expires = DateTime.UtcNow.AddMinutes(settings.ValidMinutes)
            };
            await securityCodeRepository.Add(code);
            await smsService.SendSMS(mobileNumber, $"Your code is {code.Code}");
        }

        // A code is accepted once: it is deleted when it is used.
        public async Task<bool> IsValidCode(string mobileNumber, int code)
        {
            var now = DateTime.UtcNow;
            var found = (await securityCodeRepository.Find(x => x.MobileNumber == mobileNumber && x.Code == code && x.Expires > now)).FirstOrDefault();
            // Delete runs only when a code was found, and its result decides the answer. Among
            // several codes for the number, any unexpired match is accepted.
            return found != null && await securityCodeRepository.Delete(found.Id);
        }
    }
}
