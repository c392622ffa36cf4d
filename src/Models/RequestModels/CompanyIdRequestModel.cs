/*
 * Carries a single company id as an incoming request's input.
 */
namespace TaltaVel.Models.RequestModels
{
    public class CompanyIdRequestModel
    {
        public string CompanyId { get; set; }
    }
}
