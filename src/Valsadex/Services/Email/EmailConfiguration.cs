/*
 * Sender address and name that EmailService puts on every email.
 */
namespace Valsadex.Services.Email
{
    public class EmailConfiguration
    {
        public string SenderEmail { get; set; }
        public string SenderName { get; set; }
    }
}
