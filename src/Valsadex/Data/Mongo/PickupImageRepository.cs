using Valsadex.Data.API;
using Valsadex.Domain.Models;

namespace Valsadex.Data.Mongo
{
    public class PickupImageRepository : MongoRepository<PickupImage>, IPickupImageRepository
    {
        public PickupImageRepository(IMongoDBContext context) : base(context)
        {
        }
    }
}
