/*
 * Stored pickup order. It holds the user, company and pickup group it belongs to and the
 * collection details: post number, address and mobile number. It also has a description, a
 * PickupStatus, a default image id, and the route it is placed on with its OrderInRoute position.
 */
namespace Valsadex.Domain.Models
{
    public class PickupOrder : Entity
    {
        public string UserId { get; set; }
        public string CompanyId { get; set; }
        public string PickupGroupId { get; set; }
        public string PostNumber { get; set; }
        public string Address { get; set; }
        public string MobileNumber { get; set; }
        public string Description { get; set; }
        public PickupStatus Status { get; set; }
        public string DefaultImageId { get; set; }
        public string PickupRouteId { get; set; }
        public int OrderInRoute { get; set; }
        public DateTime Created { get; set; }
    }
}
