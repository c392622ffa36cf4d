/*
 * Log entry for an order: the user id, the message text and the creation time.
 */
namespace Valsadex.Domain.Models
{
    public class OrderLog : Entity
    {
        public string OrderId { get; set; }
        public string UserId { get; set; }
        public string Message { get; set; }
        public DateTime Created { get; set; }
    }
}
