/*
 * Stored user account. Password holds the encrypted form that AuthenticateUser compares, and
 * IsSuperUser becomes a token claim.
 */
namespace Valsadex.Domain.Models
{
    public class User : Entity
    {
        public string Name { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string MobileNumber { get; set; }
        public bool IsSuperUser { get; set; }
    }
}
