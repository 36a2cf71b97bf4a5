/*
 * Method attribute pairing a LoggingLevel with any number of event codes; omitting the codes makes
 * EventCodes an empty array.
 */
using System;

namespace EVVIVO.Logging.Multicast.Contracts
{
	[AttributeUsage(AttributeTargets.Method)]
	public class LogProviderMethodAttribute : Attribute
	{
		public LogProviderMethodAttribute(LoggingLevel loggingLevel, params int[] eventCodes)
		{
			LoggingLevel = loggingLevel;
			EventCodes = eventCodes;
		}

		public LoggingLevel LoggingLevel { get; private set; }
		public int[] EventCodes { get; private set; }
	}
}
