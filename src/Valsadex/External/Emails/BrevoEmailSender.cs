/*
 * Sends one transactional email through Brevo's REST API. It posts a JSON body with the sender, a
 * single recipient, the subject and the HTML content to BaseUrl followed by /smtp/email, with the
 * key in the api-key header. Any non-success status raises a BaseException whose Action is
 * SendEmail, with an inner HttpRequestException giving the numeric status.
 */
using System.Net.Http.Json;
using Valsadex.Common.Exceptions;
using Valsadex.External.API;

namespace Valsadex.External.Emails
{
    public class BrevoEmailSender(BrevoEmailConfig config) : IEmailSender
    {
        public async Task SendEmail(string senderEmail, string senderName, string toEmail, string toName, string subject, string htmlContent)
        {
            // A new client is created for each call and disposed when the method returns.
            using var client = new HttpClient();
            using var request = new HttpRequestMessage(HttpMethod.Post, config.BaseUrl + "/smtp/email")
            {
                Content = JsonContent.Create(new
                {
                    sender = new { email = senderEmail, name = senderName },
                    to = new[] { new { email = toEmail, name = toName } },
                    subject,
                    htmlContent
                })
            };
            request.Headers.Add("api-key", config.ApiKey);
            var response = await client.SendAsync(request);
            // Example: a 401 answer becomes the inner message "Brevo answered 401", and the outer
            // message is "SendEmail failed".
            if (!response.IsSuccessStatusCode)
                throw new BaseException("SendEmail", new HttpRequestException("Brevo answered " + (int)response.StatusCode));
        }
    }
}
