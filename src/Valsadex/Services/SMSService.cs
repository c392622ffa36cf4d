using Valsadex.External.API;
using Valsadex.Services.Util.SMS;

namespace Valsadex.Services
{
    public class SMSService(ISMSSender smsSender, SMSConfig config)
    {
        // Without a sender name, the default sender of the SMS settings is used.
        public Task SendSMS(string recipient, string content, string sender = null)
        {
            return smsSender.SendSMS(sender ?? config.Sender, recipient, content);
        }
    }
}
