/*
 * Shared types through which the event service and its plugin exchange event log entries. An entry
 * travels as a serializable value copy, carried by a delegate. One interface queries the watched
 * log. The other is what a plugin exposes to receive that query interface and each new entry.
 */
using System;
using System.Collections;
using System.Diagnostics;

// *************
// The common types of the Event Plugin, its connection and the event service
// *************

namespace EventPluginTypes
{
	public delegate void MessageEventDelegate(EventLogEntryInfo parEvent);

	/// <summary>
	/// One event log entry, copied by value to the console.
	/// </summary>
	[Serializable]
	public class EventLogEntryInfo
	{
		public int		pubIndex;
		public string	pubType;
		public DateTime	pubTime;
		public string	pubSource;
		public string	pubMessage;

		/// <summary>
		/// Every field is read once here, so the object keeps no reference to the EventLogEntry and
		/// can be serialized on its own; EntryType is stored as its enum name, such as "Error".
		/// </summary>
		public EventLogEntryInfo(EventLogEntry parEntry)
		{
			pubIndex	= parEntry.Index;
			pubType		= parEntry.EntryType.ToString();
			pubTime		= parEntry.TimeGenerated;
			pubSource	= parEntry.Source;
			pubMessage	= parEntry.Message;
		}
	}

	public interface ILoggerEventLog
	{
		bool		pubGetEventConnectionStatus();
		void		pubStartMonitoring();
		void		pubStopMonitoring();
		int			pubGetSourcesNumber();
		string		pubGetSourceName(int parSourceIndex);
		int			pubGetCurrentIndex();
		ArrayList	pubGetEventLogArrayStartingFrom(int parIndex);
		ArrayList	pubGetEventLogArray(int parMaxEventNumber);
		ArrayList	pubGetEventLogFilteredByTimeArray(DateTime parBegin, DateTime parEnd);
	}

	public interface IEventPluginControl
	{
		void pubSetLoggerEventLogInterface(ILoggerEventLog parILoggerEventLog);
		void pubMessageEvent(EventLogEntryInfo parEvent);
	}
}
