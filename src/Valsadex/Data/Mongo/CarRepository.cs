/*
 * MongoDB storage for Car, with all behavior inherited from MongoRepository.
 */
using Valsadex.Data.API;
using Valsadex.Domain.Models;

namespace Valsadex.Data.Mongo
{
    public class CarRepository(IMongoDBContext context) : MongoRepository<Car>(context), ICarRepository
    {
    }
}
