/*
 * Identity of the current request's user, built from the token's claims.
 */
namespace TaltaVel.Models
{
    public class LoggedInUser
    {
        public string UserId { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
    }
}
