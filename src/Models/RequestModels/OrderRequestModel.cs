/*
 * Carries only an image id as an order request's input.
 */
namespace TaltaVel.Models.RequestModels
{
    public class OrderRequestModel
    {
        public string ImageId { get; set; }
    }
}
