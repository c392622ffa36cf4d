/*
 * Sends one SMS text from a sender to a single recipient.
 */
namespace Valsadex.External.API
{
    public interface ISMSSender
    {
        Task SendSMS(string sender, string recipient, string content);
    }
}
