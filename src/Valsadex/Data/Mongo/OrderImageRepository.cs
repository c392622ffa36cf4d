/*
 * MongoDB storage for OrderImage, with all behavior inherited from MongoRepository.
 */
using Valsadex.Data.API;
using Valsadex.Domain.Models;

namespace Valsadex.Data.Mongo
{
    public class OrderImageRepository(IMongoDBContext context) : MongoRepository<OrderImage>(context), IOrderImageRepository
    {
    }
}
