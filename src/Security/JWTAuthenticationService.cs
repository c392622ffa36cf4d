/*
 * Issues signed JWTs to users who sign in with an email and password, or with a mobile number and
 * one-time code. Both paths look up a User through the repository and share CreateToken, which
 * returns null when no user matched. The token carries id, name, email and super-user claims.
 * Program.cs reads these back into LoggedInUser, and AuthorizeSuperUserAttribute checks the
 * super-user claim. Tokens are signed with HMAC-SHA256 using AuthSettings.JWTAuthKey.
 */
using System.Security.Claims;
using Microsoft.IdentityModel.JsonWebTokens;
using Microsoft.IdentityModel.Tokens;
using Valsadex.Data.API;
using Valsadex.Domain.Models;
using Valsadex.Services;
using Valsadex.Services.Util.Encryption;
using TaltaVel.Configuration;
using TaltaVel.Middleware;

namespace TaltaVel.Security
{
    public class JWTAuthenticationService(IUserRepository userRepository, IEncryptor encryptor, SecurityCodeService securityCodeService, AuthSettings authSettings) : IAuthenticationService
    {
        /// <summary>
        /// Program.cs reads these claim names when building LoggedInUser, so both sides must use
        /// the same strings.
        /// </summary>
        public const string UserIdClaim = "UserId", NameClaim = "UserName", EmailClaim = "UserEmail";

        public async Task<UserTokenModel> AuthenticateUser(string username, string password)
        {
            // The stored password is compared with this encrypted value by equality, so a match
            // needs Encrypt to give the same output for the same password. If several users match,
            // the first is used.
            var encrypted = encryptor.Encrypt(password);
            return CreateToken((await userRepository.Find(x => x.Email == username && x.Password == encrypted)).FirstOrDefault());
        }

        public async Task<UserTokenModel> AuthenticateByMobileOTP(string mobileNumber, int otp)
        {
            // A rejected code returns null before any user lookup.
            if (!await securityCodeService.IsValidCode(mobileNumber, otp))
                return null;
            // Takes the first user with that mobile number; if none exists, CreateToken returns
            // null.
            return CreateToken((await userRepository.Find(x => x.MobileNumber == mobileNumber)).FirstOrDefault());
        }

        private UserTokenModel CreateToken(User user)
        {
            if (user == null)
                return null;

            var token = new JsonWebTokenHandler().CreateToken(new SecurityTokenDescriptor
            {
                Subject = new ClaimsIdentity(new[]
                {
                    new Claim(UserIdClaim, user.Id),
                    new Claim(NameClaim, user.Name ?? string.Empty),
                    new Claim(EmailClaim, user.Email ?? string.Empty),
                    new Claim(AuthorizeSuperUserAttribute.SuperUserClaim, user.IsSuperUser.ToString())
                }),
                SigningCredentials = new SigningCredentials(new SymmetricSecurityKey(authSettings.JWTAuthKey), SecurityAlgorithms.HmacSha256)
            });
            return new UserTokenModel { Token = token, UserId = user.Id, Name = user.Name, Email = user.Email };
        }
    }
}
