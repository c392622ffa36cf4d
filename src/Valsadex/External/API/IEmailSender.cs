/*
 * Sends one HTML email from a named sender to one named recipient.
 */
namespace Valsadex.External.API
{
    public interface IEmailSender
    {
        Task SendEmail(string senderEmail, string senderName, string toEmail, string toName, string subject, string htmlContent);
    }
}
