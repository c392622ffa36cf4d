/*
 * MongoDB storage for PickupRoute, with all behavior inherited from MongoRepository.
 */
using Valsadex.Data.API;
using Valsadex.Domain.Models;

namespace Valsadex.Data.Mongo
{
    public class PickupRouteRepository(IMongoDBContext context) : MongoRepository<PickupRoute>(context), IPickupRouteRepository
    {
    }
}
