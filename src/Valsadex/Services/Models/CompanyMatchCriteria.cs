/*
 * A post number and a pickup group id to match companies against.
 */
namespace Valsadex.Services.Models
{
    public class CompanyMatchCriteria
    {
        public string PostNumber { get; set; }
        public string PickupGroupId { get; set; }
    }
}
