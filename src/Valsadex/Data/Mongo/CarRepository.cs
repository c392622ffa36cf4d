using Valsadex.Data.API;
using Valsadex.Domain.Models;

namespace Valsadex.Data.Mongo
{
    public class CarRepository : MongoRepository<Car>, ICarRepository
    {
        public CarRepository(IMongoDBContext context) : base(context)
        {
        }
    }
}
