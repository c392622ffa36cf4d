/*
 * MongoDB storage for CompanyPostNumber, with all behavior inherited from MongoRepository.
 */
using Valsadex.Data.API;
using Valsadex.Domain.Models;

namespace Valsadex.Data.Mongo
{
    public class CompanyPostNumberRepository(IMongoDBContext context) : MongoRepository<CompanyPostNumber>(context), ICompanyPostNumberRepository
    {
    }
}
