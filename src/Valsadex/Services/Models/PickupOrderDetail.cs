/*
 * A pickup order copied together with the names of its company and pickup group.
 */
using Valsadex.Domain.Models;

namespace Valsadex.Services.Models
{
    public class PickupOrderDetail : PickupOrder
    {
        public string CompanyName { get; set; }
        public string PickupGroupName { get; set; }
    }
}
