/*
 * Stored car with a name and a color; CarService filters by color.
 */
namespace Valsadex.Domain.Models
{
    public class Car : Entity
    {
        public string Name { get; set; }
        public string Color { get; set; }
    }
}
