/*
 * Turns an activity type string from configuration into an ActivityType value. It accepts a
 * one-letter code or the full name in any letter case, and throws on empty or unknown text.
 */
using Capture.Core.Data.Contracts.Configuration;
using System;

namespace Capture.Core.Data.Configuration
{
    public class ActivityTypeHelper
    {
        public static ActivityType Parse(String activityType)
        {
            // Lower-casing first makes matching case-insensitive, so "A", "a" and "ACTION" all map
            // to Action. A null argument throws here, before any case is tested.
            switch (activityType.ToLower())
            {
                case "a":
                case "action":
                    return ActivityType.Action;
                case "m":
                case "manual":
                    return ActivityType.Manual;
                case "b":
                case "breakout":
                    return ActivityType.Breakout;
                case "s":
                case "switch":
                    return ActivityType.Switch;
                case "t":
                case "terminal":
                    return ActivityType.Terminal;

                // Empty text gets its own message; whitespace-only text such as " " is not trimmed
                // and falls through to the unsupported message.
                case "":
                    throw new Exception("Activity type was not specified");

                default:
                    throw new Exception(string.Format("Activity type '{0}' is not supported", activityType));
            }
        }
    }
}
