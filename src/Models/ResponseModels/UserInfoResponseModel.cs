/*
 * User details sent back to clients. RESTModelProfile fills the identity fields from a User and
 * IsAdmin and IsPickupUser from a CompanyUser. The model has no Password property, so mapping a
 * User never copies it.
 */
namespace TaltaVel.Models.ResponseModels
{
    public class UserInfoResponseModel
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string MobileNumber { get; set; }
        public bool IsSuperUser { get; set; }
        public bool IsAdmin { get; set; }
        public bool IsPickupUser { get; set; }
    }
}
