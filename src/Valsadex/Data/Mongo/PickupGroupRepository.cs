/*
 * MongoDB storage for PickupGroup, with all behavior inherited from MongoRepository.
 */
using Valsadex.Data.API;
using Valsadex.Domain.Models;

namespace Valsadex.Data.Mongo
{
    public class PickupGroupRepository(IMongoDBContext context) : MongoRepository<PickupGroup>(context), IPickupGroupRepository
    {
    }
}
