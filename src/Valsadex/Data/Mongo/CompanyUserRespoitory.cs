using Valsadex.Data.API;
using Valsadex.Domain.Models;

namespace Valsadex.Data.Mongo
{
    public class CompanyUserRespoitory(IMongoDBContext context) : MongoRepository<CompanyUser>(context), ICompanyUserRespoitory
    {
    }
}
