using Valsadex.Data.API;
using Valsadex.Domain.Models;

namespace Valsadex.Data.Mongo
{
    public class CompanyPickupGroupRepository : MongoRepository<CompanyPickupGroup>, ICompanyPickupGroupRepository
    {
        public CompanyPickupGroupRepository(IMongoDBContext context) : base(context)
        {
        }
    }
}
