/*
 * Carries a single group id as an incoming request's input.
 */
namespace TaltaVel.Models.RequestModels
{
    public class GroupIdRequestModel
    {
        public string GroupId { get; set; }
    }
}
