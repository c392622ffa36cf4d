/*
 * Sign-in input for the password path; Username is compared with User.Email.
 */
namespace TaltaVel.Security
{
    public class UserTokenRequestModel
    {
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
