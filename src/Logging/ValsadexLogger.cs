/*
 * Logger over Microsoft.Extensions.Logging that appends a user-and-request suffix to each message
 * template. The constructor fixes that suffix, with four placeholders, and the values for them:
 * user id, email, name and request path. Most calls concatenate the caller's template with the
 * suffix and pass the caller's arguments first, then the four stored values. This keeps the
 * positional placeholders lined up.
 */
using Microsoft.AspNetCore.Http;
using Valsadex.Common.Logging;
using TaltaVel.Models;
using System;
using Microsoft.Extensions.Logging;
using Valsadex.Common.Exceptions;

namespace TaltaVel.Logging
{
    public class ValsadexLogger<T> : IMBConnectLogger<T>
    {
        private readonly ILogger<T> logger;
        private readonly LoggedInUser loggedInUser;
        private string additionalInfo;
        private object[] additionalInfoParams;

        public ValsadexLogger(ILogger<T> logger, LoggedInUser userInfo, IHttpContextAccessor contextAccessor)
        {
            this.logger = logger;
            // A null user becomes an empty LoggedInUser, so the field reads below don't throw. The
            // request path is null outside an HTTP request.
            this.loggedInUser = userInfo == null ? new LoggedInUser() : userInfo;

            // Placeholders are filled by position, not by name, so these four must stay in the
            // same order as the values in additionalInfoParams.
            this.additionalInfo = "\n User Info - UserId {UserId}, Email {Email} and Name {Name}\n Request Path {RequestPath}";
            this.additionalInfoParams = new object[]
            {
                loggedInUser.UserId,
                loggedInUser.Email,
                loggedInUser.Name,
                contextAccessor?.HttpContext?.Request.Path
            };
        }
        
        public void LogException(string message)
        {
            // A null message is replaced by an empty string, so only the suffix is logged.
            logger.LogError((message ?? String.Empty) + additionalInfo, additionalInfoParams);
        }

        public void LogException(Exception exception, string message)
        {
            logger.LogError(exception, (message ?? String.Empty) + additionalInfo, additionalInfoParams);
        }

        public void LogException(string message, params object[] data)
        {
            var combinedParams = CombineWithAdditionalInfo(data);
            logger.LogError((message ?? String.Empty) + additionalInfo, combinedParams);
        }

        public void LogException(Exception exception, string message, params object[] data)
        {
            var combinedParams = CombineWithAdditionalInfo(data);
            logger.LogError(exception, (message ?? String.Empty) + additionalInfo, combinedParams);
        }

        public void LogDebug(string message, params object[] data)
        {
            var combinedParams = CombineWithAdditionalInfo(data);
            logger.LogDebug((message ?? String.Empty) + additionalInfo, combinedParams);
        }

        public void LogException(Exception exception)
        {
            // Here the suffix leads the template, so the exception message is appended as a fifth
            // value after the stored four.
            logger.LogError(exception, additionalInfo + ", Message: {Message}", [.. additionalInfoParams, exception.Message]);
        }

        private object[] CombineWithAdditionalInfo(object[] data)
        {
            // Caller data goes first because its placeholders come first in the combined template.
            // For example, a message with two placeholders and data [a, b] yields [a, b, UserId,
            // Email, Name, RequestPath].
            var newParams = new object[data.Length + additionalInfoParams.Length];
            data.CopyTo(newParams, 0);
            additionalInfoParams.CopyTo(newParams, data.Length);

            return newParams;
        }

        public void LogDebug(string message)
        {
            logger.LogDebug((message ?? String.Empty) + additionalInfo, additionalInfoParams);
        }

        public void LogException(BaseException exception)
        {
            // Casting to Exception selects the Exception overload instead of recursing into this
            // one.
            LogException((Exception)exception);
        }
    }
}
