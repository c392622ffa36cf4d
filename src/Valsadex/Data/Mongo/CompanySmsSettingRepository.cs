/*
 * MongoDB storage for CompanySmsSetting, with all behavior inherited from MongoRepository.
 */
using Valsadex.Data.API;
using Valsadex.Domain.Models;

namespace Valsadex.Data.Mongo
{
    public class CompanySmsSettingRepository(IMongoDBContext context) : MongoRepository<CompanySmsSetting>(context), ICompanySmsSettingRepository
    {
    }
}
