namespace Valsadex.Services.Util.SMS
{
    // The text sent to the customer when an order gets a status, keyed by the status name.
    public class CustomerMessageDescriptionConfig : Dictionary<string, string>
    {
    }
}
