/*
 * Sender that SMSService uses when a send gives no sender name.
 */
namespace Valsadex.Services.Util.SMS
{
    public class SMSConfig
    {
        public string Sender { get; set; }
    }
}
