/*
 * A CompanyUser together with that user's name and email.
 */
namespace Valsadex.Domain.Models.DTO
{
    public class CompanyUserDetail : CompanyUser
    {
        public string UserName { get; set; }
        public string UserEmail { get; set; }
    }
}
