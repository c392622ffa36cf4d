/*
 * Message about an order, with the sender's user id and its creation time.
 */
namespace Valsadex.Domain.Models
{
    public class OrderIssueMessage : Entity
    {
        public string OrderId { get; set; }
        public string SenderId { get; set; }
        public string Message { get; set; }
        public DateTime Created { get; set; }
    }
}
