/*
 * MongoDB storage for ExternalApplication, with all behavior inherited from MongoRepository.
 */
using Valsadex.Data.API;
using Valsadex.Domain.Models;

namespace Valsadex.Data.Mongo
{
    public class ExternalApplicationRepository(IMongoDBContext context) : MongoRepository<ExternalApplication>(context), IExternalApplicationRepository
    {
    }
}
