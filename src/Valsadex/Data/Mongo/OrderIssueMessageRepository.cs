using Valsadex.Data.API;
using Valsadex.Domain.Models;

namespace Valsadex.Data.Mongo
{
    public class OrderIssueMessageRepository : MongoRepository<OrderIssueMessage>, IOrderIssueMessageRepository
    {
        public OrderIssueMessageRepository(IMongoDBContext context) : base(context)
        {
        }
    }
}
