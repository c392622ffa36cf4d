using Valsadex.Data.API;
using Valsadex.Domain.Models;

namespace Valsadex.Data.Mongo
{
    public class PostNumberRepository : MongoRepository<PostNumber>, IPostNumberRepository
    {
        public PostNumberRepository(IMongoDBContext context) : base(context)
        {
        }
    }
}
