/*
 * Sends traces and exceptions to Application Insights through TelemetryClient. Each call attaches
 * a property dictionary built once in the constructor: app category and name, the logged-in user's
 * id, name and email, and the request path. The dictionary is an instance field shared by every
 * call on one logger, so the Message entry added by the BaseException overload stays on all later
 * calls from the same instance.
 */
using Microsoft.ApplicationInsights;
using Microsoft.AspNetCore.Http;
using Valsadex.Common.Logging;
using TaltaVel.Models;
using System;
using System.Collections.Generic;
using Valsadex.Common.Exceptions;
namespace TaltaVel.Logging
{
    public class AppInsightsLogger<T> : IMBConnectLogger<T>
    {
        private TelemetryClient telemetryClient;
        private readonly LoggedInUser loggedInUser;
        private LoggingSettings loggingSettings;
        private Dictionary<string, string> additionalInfoParams = new Dictionary<string, string>();
        public AppInsightsLogger(TelemetryClient telemetryClient, LoggedInUser userInfo, IHttpContextAccessor contextAccessor, LoggingSettings loggingSettings)
        {
            this.telemetryClient = telemetryClient;
            // A null user is replaced by an empty one, so the property reads below don't throw.
            this.loggedInUser = userInfo == null ? new LoggedInUser() : userInfo;
            // When loggingSettings is null these entries hold null values. Add throws only on a
            // duplicate key, and these keys are fixed and distinct.
            this.additionalInfoParams.Add("AppCategory", loggingSettings?.AppCategory);
            this.additionalInfoParams.Add("AppName", loggingSettings?.AppName);
            this.additionalInfoParams.Add("UserId", loggedInUser?.UserId);
            this.additionalInfoParams.Add("UserName", loggedInUser?.Name);
            this.additionalInfoParams.Add("UserEmail", loggedInUser?.Email);
            // Null when there is no current HttpContext, such as outside a request.
            this.additionalInfoParams.Add("RequestPath", contextAccessor?.HttpContext?.Request.Path.ToString());
        }

        public void LogException(Exception exception)
        {
            telemetryClient.TrackException(exception, additionalInfoParams);
        }

        public void LogDebug(string message)
        {
            telemetryClient.TrackTrace(message, additionalInfoParams);
        }

        public void LogException(BaseException exception)
        {
            // The indexer overwrites any earlier value, so repeated calls don't throw. For an
            // OrderException with Action "Save" and no inner exception, the text is "Exception :
            // OrderException, Action: Save, Info: , ".
            additionalInfoParams["Message"] = $"Exception : {exception.GetType().Name}, Action: {exception.Action}, " +
            "Info: " + exception.InnerException?.GetType().Name + ", " + exception.InnerException?.Message;
            telemetryClient.TrackException(exception, additionalInfoParams);
        }
    }
}
