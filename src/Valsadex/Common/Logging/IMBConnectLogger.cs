/*
 * Logging contract typed by its consumer, with a separate overload for BaseException.
 */
using Valsadex.Common.Exceptions;

namespace Valsadex.Common.Logging
{
    public interface IMBConnectLogger<T>
    {
        void LogException(Exception exception);
        void LogDebug(string message);
        void LogException(BaseException exception);
    }
}
