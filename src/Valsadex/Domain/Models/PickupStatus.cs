/*
 * Pickup order states; with no explicit values they are 0, 1 and 2.
 */
namespace Valsadex.Domain.Models
{
    public enum PickupStatus
    {
        Created,
        Ordered,
        PickedUp
    }
}
