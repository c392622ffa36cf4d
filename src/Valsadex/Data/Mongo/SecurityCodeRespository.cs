using Valsadex.Data.API;
using Valsadex.Domain.Models;

namespace Valsadex.Data.Mongo
{
    public class SecurityCodeRespository(IMongoDBContext context) : MongoRepository<SecurityCode>(context), ISecurityCodeRespository
    {
    }
}
