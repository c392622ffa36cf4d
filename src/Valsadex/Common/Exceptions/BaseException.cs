namespace Valsadex.Common.Exceptions
{
    // An error in one action of the application, with its cause as InnerException.
    public class BaseException : Exception
    {
        public string Action { get; }

        public BaseException(string action, Exception innerException) : base(action + " failed", innerException)
        {
            Action = action;
        }
    }
}
