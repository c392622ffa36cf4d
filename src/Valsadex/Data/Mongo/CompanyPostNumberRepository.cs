using Valsadex.Data.API;
using Valsadex.Domain.Models;

namespace Valsadex.Data.Mongo
{
    public class CompanyPostNumberRepository : MongoRepository<CompanyPostNumber>, ICompanyPostNumberRepository
    {
        public CompanyPostNumberRepository(IMongoDBContext context) : base(context)
        {
        }
    }
}
