/*
 * Application Insights initializer that tags each request telemetry item with the configured app
 * category and name. Other telemetry types pass through unchanged.
 */
using Microsoft.ApplicationInsights.Channel;
using Microsoft.ApplicationInsights.DataContracts;
using Microsoft.ApplicationInsights.Extensibility;

namespace TaltaVel.Logging
{
    public class ValsadexTelemetryInitializer : ITelemetryInitializer
    {
        private LoggingSettings appLoggingSettings;
        public ValsadexTelemetryInitializer(LoggingSettings loggingSettings)
        {
            appLoggingSettings = loggingSettings;
        }
        public void Initialize(ITelemetry telemetry)
        {
            // Only RequestTelemetry is tagged here. AppInsightsLogger adds the same keys to its
            // own traces and exceptions.
            if(telemetry is RequestTelemetry requestTelemetry)
            {
                requestTelemetry.Properties["AppCategory"] = appLoggingSettings.AppCategory;
                requestTelemetry.Properties["AppName"] = appLoggingSettings.AppName;
            }            
        }
    }
}
