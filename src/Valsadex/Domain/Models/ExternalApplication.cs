/*
 * Stored external application, carrying only a name.
 */
namespace Valsadex.Domain.Models
{
    public class ExternalApplication : Entity
    {
        public string Name { get; set; }
    }
}
