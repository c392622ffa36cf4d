/*
 * Numeric code tied to a mobile number, with an expiry time.
 */
namespace Valsadex.Domain.Models
{
    public class SecurityCode : Entity
    {
        public string MobileNumber { get; set; }
        public int Code { get; set; }
        public DateTime Expires { get; set; }
    }
}
