/*
 * Link row joining a company to a pickup group it serves.
 */
namespace Valsadex.Domain.Models
{
    public class CompanyPickupGroup : Entity
    {
        public string CompanyId { get; set; }
        public string PickupGroupId { get; set; }
    }
}
