/*
 * Sends one SMS through Brevo's REST API. It posts sender, recipient, content and a fixed type of
 * "transactional" as JSON to BaseUrl followed by /transactionalSMS/sms, with the key in the
 * api-key header. A non-success status raises a BaseException with Action SendSMS, whose inner
 * exception holds the numeric status.
 */
using System.Net.Http.Json;
using Valsadex.Common.Exceptions;
using Valsadex.External.API;

namespace Valsadex.External.SMS
{
    public class BrevoSMSSender(BrevoSMSConfig config) : ISMSSender
    {
        public async Task SendSMS(string sender, string recipient, string content)
        {
            using var client = new HttpClient();
            using var request = new HttpRequestMessage(HttpMethod.Post, config.BaseUrl + "/transactionalSMS/sms")
            {
                Content = JsonContent.Create(new { sender, recipient, content, type = "transactional" })
            };
            request.Headers.Add("api-key", config.ApiKey);
            var response = await client.SendAsync(request);
            // For example, a 400 answer gives "SendSMS failed" wrapping "Brevo answered 400".
            if (!response.IsSuccessStatusCode)
                throw new BaseException("SendSMS", new HttpRequestException("Brevo answered " + (int)response.StatusCode));
        }
    }
}
