/*
 * Carries the text of one SMS message as request input.
 */
namespace TaltaVel.Models.RequestModels
{
    public class SMSRequest
    {
        public string Message { get; set; }
    }
}
