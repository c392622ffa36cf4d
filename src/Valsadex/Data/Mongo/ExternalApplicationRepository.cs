using Valsadex.Data.API;
using Valsadex.Domain.Models;

namespace Valsadex.Data.Mongo
{
    public class ExternalApplicationRepository : MongoRepository<ExternalApplication>, IExternalApplicationRepository
    {
        public ExternalApplicationRepository(IMongoDBContext context) : base(context)
        {
        }
    }
}
