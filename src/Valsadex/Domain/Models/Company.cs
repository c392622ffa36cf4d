/*
 * Stored company, identified by its Id and carrying only a name.
 */
namespace Valsadex.Domain.Models
{
    public class Company : Entity
    {
        public string Name { get; set; }
    }
}
