/*
 * MongoDB storage for OrderLog, with all behavior inherited from MongoRepository.
 */
using Valsadex.Data.API;
using Valsadex.Domain.Models;

namespace Valsadex.Data.Mongo
{
    public class OrderLogRepository(IMongoDBContext context) : MongoRepository<OrderLog>(context), IOrderLogRepository
    {
    }
}
