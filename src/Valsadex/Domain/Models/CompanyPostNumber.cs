/*
 * Link row joining a company to one post number it covers.
 */
namespace Valsadex.Domain.Models
{
    public class CompanyPostNumber : Entity
    {
        public string CompanyId { get; set; }
        public string PostNumber { get; set; }
    }
}
