/*
 * MongoDB storage for PostNumber, with all behavior inherited from MongoRepository.
 */
using Valsadex.Data.API;
using Valsadex.Domain.Models;

namespace Valsadex.Data.Mongo
{
    public class PostNumberRepository(IMongoDBContext context) : MongoRepository<PostNumber>(context), IPostNumberRepository
    {
    }
}
