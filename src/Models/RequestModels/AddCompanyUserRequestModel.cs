/*
 * Carries a single user id as an incoming request's input.
 */
namespace TaltaVel.Models.RequestModels
{
    public class AddCompanyUserRequestModel
    {
        public string UserId { get; set; }
    }
}
