/*
 * Image linked to both an order and a user.
 */
namespace Valsadex.Domain.Models
{
    public class PickupImage : Entity
    {
        public string OrderId { get; set; }
        public string UserId { get; set; }
        public string Image { get; set; }
    }
}
