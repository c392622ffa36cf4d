/*
 * MongoDB storage for SecurityCode, with all behavior inherited from MongoRepository.
 */
using Valsadex.Data.API;
using Valsadex.Domain.Models;

namespace Valsadex.Data.Mongo
{
    public class SecurityCodeRepository(IMongoDBContext context) : MongoRepository<SecurityCode>(context), ISecurityCodeRepository
    {
    }
}
