using Valsadex.Data.API;
using Valsadex.Domain.Models;

namespace Valsadex.Data.Mongo
{
    public class PickupGroupRepository : MongoRepository<PickupGroup>, IPickupGroupRepository
    {
        public PickupGroupRepository(IMongoDBContext context) : base(context)
        {
        }
    }
}
