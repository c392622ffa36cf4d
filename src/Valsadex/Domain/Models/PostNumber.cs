/*
 * Row of the post number file: Postnummer, Poststed, Kommunenummer and Kommunenavn, all kept as
 * strings.
 */
namespace Valsadex.Domain.Models
{
    public class PostNumber : Entity
    {
        public string Postnummer { get; set; }
        public string Poststed { get; set; }
        public string Kommunenummer { get; set; }
        public string Kommunenavn { get; set; }
    }
}
