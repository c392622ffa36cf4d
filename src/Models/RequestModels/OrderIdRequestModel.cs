/*
 * Carries a single order id as an incoming request's input.
 */
namespace TaltaVel.Models.RequestModels
{
    public class OrderIdRequestModel
    {
        public string OrderId { get; set; }
    }
}
