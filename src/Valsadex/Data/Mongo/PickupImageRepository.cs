/*
 * MongoDB storage for PickupImage, with all behavior inherited from MongoRepository.
 */
using Valsadex.Data.API;
using Valsadex.Domain.Models;

namespace Valsadex.Data.Mongo
{
    public class PickupImageRepository(IMongoDBContext context) : MongoRepository<PickupImage>(context), IPickupImageRepository
    {
    }
}
