/*
 * Named pickup group with an integer Order value.
 */
namespace Valsadex.Domain.Models
{
    public class PickupGroup : Entity
    {
        public string Name { get; set; }
        public int Order { get; set; }
    }
}
