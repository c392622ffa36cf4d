/*
 * SMS sender name for a company, looked up by company id.
 */
namespace Valsadex.Domain.Models
{
    public class CompanySmsSetting : Entity
    {
        public string CompanyId { get; set; }
        public string SenderName { get; set; }
    }
}
