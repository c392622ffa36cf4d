/*
 * App category and name bound from AppLogging and attached to telemetry.
 */
namespace TaltaVel.Logging
{
    public class LoggingSettings
    {
        public string AppCategory { get; set; }
        public string AppName { get; set; }
    }
}
