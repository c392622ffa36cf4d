/*
 * API key and base URL for Brevo's SMS endpoint.
 */
namespace Valsadex.External.SMS
{
    public class BrevoSMSConfig
    {
        public string ApiKey { get; set; }
        public string BaseUrl { get; set; }
    }
}
