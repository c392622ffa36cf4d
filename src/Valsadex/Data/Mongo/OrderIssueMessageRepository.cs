/*
 * MongoDB storage for OrderIssueMessage, with all behavior inherited from MongoRepository.
 */
using Valsadex.Data.API;
using Valsadex.Domain.Models;

namespace Valsadex.Data.Mongo
{
    public class OrderIssueMessageRepository(IMongoDBContext context) : MongoRepository<OrderIssueMessage>(context), IOrderIssueMessageRepository
    {
    }
}
