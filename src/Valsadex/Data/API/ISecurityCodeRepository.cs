/*
 * SecurityCode repository contract; all operations come from IRepository.
 */
using Valsadex.Domain.Models;

namespace Valsadex.Data.API
{
    public interface ISecurityCodeRepository : IRepository<SecurityCode>
    {
    }
}
