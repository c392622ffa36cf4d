/*
 * Supplies the MongoDB collection for an entity type; MongoRepository calls it once.
 */
using MongoDB.Driver;

namespace Valsadex.Data.API
{
    public interface IMongoDBContext
    {
        IMongoCollection<T> GetCollection<T>();
    }
}
