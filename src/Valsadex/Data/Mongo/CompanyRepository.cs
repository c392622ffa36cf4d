/*
 * MongoDB storage for Company, with all behavior inherited from MongoRepository.
 */
using Valsadex.Data.API;
using Valsadex.Domain.Models;

namespace Valsadex.Data.Mongo
{
    public class CompanyRepository(IMongoDBContext context) : MongoRepository<Company>(context), ICompanyRepository
    {
    }
}
