using Valsadex.Domain.Models;

namespace Valsadex.Data.API
{
    public interface ICompanyUserRespoitory : IRepository<CompanyUser>
    {
    }
}
