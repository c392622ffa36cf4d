/*
 * Result of a successful sign-in: the signed token plus the user's id, name and email.
 */
namespace TaltaVel.Middleware
{
    public class UserTokenModel
    {
        public string Token { get; set; }
        public string UserId { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
    }
}
