using Valsadex.Data.API;
using Valsadex.Domain.Models;

namespace Valsadex.Data.Mongo
{
    public class CompanySmsSettingRepository : MongoRepository<CompanySmsSetting>, ICompanySmsSettingRepository
    {
        public CompanySmsSettingRepository(IMongoDBContext context) : base(context)
        {
        }
    }
}
