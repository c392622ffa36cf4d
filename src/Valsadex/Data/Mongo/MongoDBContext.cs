/*
 * Opens the settings' database once, when constructed, and hands out typed collections from it.
 */
using MongoDB.Driver;
using Valsadex.Data.API;
using Valsadex.Data.Mongo.Configuration;

namespace Valsadex.Data.Mongo
{
    // Each model is kept in the collection named after its class.
    public class MongoDBContext : IMongoDBContext
    {
        private readonly IMongoDatabase database;

        public MongoDBContext(DatabaseSettings settings)
        {
            database = new MongoClient(settings.ConnectionString).GetDatabase(settings.DatabaseName);
        }

        public IMongoCollection<T> GetCollection<T>()
        {
            // The name has no namespace, so User maps to "User" and same-named classes share one
            // collection.
            return database.GetCollection<T>(typeof(T).Name);
        }
    }
}
