using Valsadex.Domain.Models;

namespace Valsadex.Data.API
{
    public interface ISecurityCodeRespository : IRepository<SecurityCode>
    {
    }
}
