/*
 * Membership of a user in a company, with separate flags for admin and pickup-user rights.
 */
namespace Valsadex.Domain.Models
{
    public class CompanyUser : Entity
    {
        public string CompanyId { get; set; }
        public string UserId { get; set; }
        public bool IsAdmin { get; set; }
        public bool IsPickupUser { get; set; }
    }
}
