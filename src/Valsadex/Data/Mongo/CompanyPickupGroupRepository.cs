/*
 * MongoDB storage for CompanyPickupGroup, with all behavior inherited from MongoRepository.
 */
using Valsadex.Data.API;
using Valsadex.Domain.Models;

namespace Valsadex.Data.Mongo
{
    public class CompanyPickupGroupRepository(IMongoDBContext context) : MongoRepository<CompanyPickupGroup>(context), ICompanyPickupGroupRepository
    {
    }
}
