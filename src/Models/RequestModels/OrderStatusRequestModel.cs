/*
 * Carries one PickupStatus value, which is Created, Ordered or PickedUp.
 */
using Valsadex.Domain.Models;

namespace TaltaVel.Models.RequestModels
{
    public class OrderStatusRequestModel
    {
        public PickupStatus Status { get; set; }
    }
}
