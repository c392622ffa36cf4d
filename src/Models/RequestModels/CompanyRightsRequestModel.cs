/*
 * Carries a user id and a flag that sets or clears that user's rights.
 */
namespace TaltaVel.Models.RequestModels
{
    public class CompanyRightsRequestModel
    {
        public string UserId { get; set; }
        public bool HasRights { get; set; }
    }
}
