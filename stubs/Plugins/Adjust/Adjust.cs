// Stand-in for the Adjust attribution SDK (com.adjust.sdk): keeps the config and the tracked events in memory, reaches nothing.
using System.Collections.Generic;

namespace com.adjust.sdk
{
	public enum AdjustEnvironment { Sandbox, Production }

	public enum AdjustLogLevel { Verbose = 1, Debug, Info, Warn, Error, Assert, Suppress }

	public class AdjustConfig
	{
		public readonly string appToken;
		public readonly AdjustEnvironment environment;
		public AdjustLogLevel logLevel = AdjustLogLevel.Info;

		public AdjustConfig(string appToken, AdjustEnvironment environment)
		{
			this.appToken = appToken;
			this.environment = environment;
		}

		public void setLogLevel(AdjustLogLevel level) { logLevel = level; }
	}

	public class AdjustEvent
	{
		public readonly string eventToken;
		public double? revenue;
		public string currency;

		public AdjustEvent(string eventToken) { this.eventToken = eventToken; }

		public void setRevenue(double amount, string currency)
		{
			revenue = amount;
			this.currency = currency;
		}
	}

	public static class Adjust
	{
		/// <summary>The config given to start (null before).</summary>
		public static AdjustConfig config;
		/// <summary>Events tracked since start, in order; nothing is sent anywhere.</summary>
		public static readonly List<AdjustEvent> trackedEvents = new List<AdjustEvent>();

		public static void start(AdjustConfig adjustConfig) { config = adjustConfig; }

		public static void trackEvent(AdjustEvent adjustEvent)
		{
			if (adjustEvent != null) trackedEvents.Add(adjustEvent);
		}
	}
}
