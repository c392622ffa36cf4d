/*
 * Named route of a company for one date.
 */
namespace Valsadex.Domain.Models
{
    public class PickupRoute : Entity
    {
        public string CompanyId { get; set; }
        public string Name { get; set; }
        public DateTime Date { get; set; }
    }
}
