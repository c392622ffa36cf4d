/*
 * API key and base URL for Brevo's email endpoint.
 */
namespace Valsadex.External.Emails
{
    public class BrevoEmailConfig
    {
        public string ApiKey { get; set; }
        public string BaseUrl { get; set; }
    }
}
