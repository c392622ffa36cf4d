/*
 * MongoDB storage for PickupOrder, with all behavior inherited from MongoRepository.
 */
using Valsadex.Data.API;
using Valsadex.Domain.Models;

namespace Valsadex.Data.Mongo
{
    public class OrdersRepository(IMongoDBContext context) : MongoRepository<PickupOrder>(context), IOrdersRepository
    {
    }
}
