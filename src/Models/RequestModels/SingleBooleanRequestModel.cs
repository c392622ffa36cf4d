/*
 * Carries a single boolean value as an incoming request's input.
 */
namespace TaltaVel.Models.RequestModels
{
    public class SingleBooleanRequestModel
    {
        public bool Value { get; set; }
    }
}
