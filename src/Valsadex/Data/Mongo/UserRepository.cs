/*
 * MongoDB storage for User, with all behavior inherited from MongoRepository.
 */
using Valsadex.Data.API;
using Valsadex.Domain.Models;

namespace Valsadex.Data.Mongo
{
    public class UserRepository(IMongoDBContext context) : MongoRepository<User>(context), IUserRepository
    {
    }
}
