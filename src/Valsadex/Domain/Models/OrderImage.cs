/*
 * Image stored against an order, linked by the order's id.
 */
namespace Valsadex.Domain.Models
{
    public class OrderImage : Entity
    {
        public string OrderId { get; set; }
        public string Image { get; set; }
    }
}
