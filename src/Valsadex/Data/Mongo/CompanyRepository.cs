using Valsadex.Data.API;
using Valsadex.Domain.Models;

namespace Valsadex.Data.Mongo
{
    public class CompanyRepository : MongoRepository<Company>, ICompanyRepository
    {
        public CompanyRepository(IMongoDBContext context) : base(context)
        {
        }
    }
}
