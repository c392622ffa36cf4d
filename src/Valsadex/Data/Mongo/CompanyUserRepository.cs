/*
 * MongoDB storage for CompanyUser, with all behavior inherited from MongoRepository.
 */
using Valsadex.Data.API;
using Valsadex.Domain.Models;

namespace Valsadex.Data.Mongo
{
    public class CompanyUserRepository(IMongoDBContext context) : MongoRepository<CompanyUser>(context), ICompanyUserRepository
    {
    }
}
