/*
 * Sends each email through IEmailSender, always from the address and name held in the injected
 * EmailConfiguration, so callers give only the recipient and the content.
 */
using Valsadex.External.API;
using Valsadex.Services.Email;

namespace Valsadex.Services
{
    public class EmailService(IEmailSender emailSender, EmailConfiguration configuration)
    {
        public Task SendEmail(string toEmail, string toName, string subject, string htmlContent)
        {
            return emailSender.SendEmail(configuration.SenderEmail, configuration.SenderName, toEmail, toName, subject, htmlContent);
        }
    }
}
