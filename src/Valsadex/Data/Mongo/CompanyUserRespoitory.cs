using Valsadex.Data.API;
using Valsadex.Domain.Models;

namespace Valsadex.Data.Mongo
{
    public class CompanyUserRespoitory : MongoRepository<CompanyUser>, ICompanyUserRespoitory
    {
        public CompanyUserRespoitory(IMongoDBContext context) : base(context)
        {
        }
    }
}
