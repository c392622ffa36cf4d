/*
 * Connection string and database name for the MongoDB store.
 */
namespace Valsadex.Data.Mongo.Configuration
{
    public class DatabaseSettings
    {
        public string ConnectionString { get; set; }
        public string DatabaseName { get; set; }
    }
}
