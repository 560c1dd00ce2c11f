using System.Collections;
using System.Diagnostics;

namespace EventServer
{
	/// <summary>
	/// The event log the event service watches: the Application log, where the suite's own
	/// sources are registered.
	/// </summary>
	public class WELLAVEXLog
	{
		public static WELLAVEXLog pubWELLAVEXLog;

		public EventLog pubEventLog;
		public ArrayList pubSourceNames = new ArrayList(new string[] { "BraneNo", "TorraNix", "ControlServer", "WellavexEventWinService" });

		public WELLAVEXLog()
		{
			foreach (string locSource in pubSourceNames)
				if (!EventLog.SourceExists(locSource))
					EventLog.CreateEventSource(locSource, "Application");
			pubEventLog = new EventLog("Application");
			pubEventLog.EnableRaisingEvents = true;
			pubWELLAVEXLog = this;
		}
	}
}
