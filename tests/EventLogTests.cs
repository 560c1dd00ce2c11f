/*
 * Exercises the event-log plugin end to end on a temporary log. A shared fixture points the event
 * log at a temporary folder, starts the event server handler and publishes one LoggerEventLog on
 * the test remoting channel. Each test writes entries with EventLog.WriteEntry and checks what
 * arrives. Grid tests write settings, connect a CPlugin through EventPluginConnection and read the
 * DataView behind the plugin's DataGrid, pumping the message loop until the expected last row
 * appears. The other tests call the published log's queries directly. The fixture is shared by the
 * whole class, so entries from earlier tests stay in the log, and each test asserts against counts
 * or entries it takes itself.
 */
using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using EventPlugin;
using EventPluginConnection;
using EventPluginTypes;
using Xunit;

/// <summary>
/// The event service's objects on a temporary local event log: Mono keeps the log in files when
/// MONO_EVENTLOG_TYPE is set, and reads the variable at each use.
/// </summary>
public class EventLogFixture : IDisposable
{
	/// <summary>
	/// A new folder name per fixture keeps runs from reading each other's log files, and Dispose
	/// deletes it recursively.
	/// </summary>
	public string Folder = Path.Combine(Path.GetTempPath(), "wellavex-eventlog-" + Guid.NewGuid().ToString("N"));
	/// <summary>
	/// The tests also read this object directly, for its source names and for index and time
	/// queries.
	/// </summary>
	public LoggerEventLog Log = new LoggerEventLog();
	IDisposable prvPublished;

	public EventLogFixture()
	{
		// This is set before anything touches EventLog, so every write and read in these tests
		// goes to the folder.
		Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + Folder);
		// The instance is discarded, so only work done by its constructor matters here.
		new EventServerHandler();
		// The returned handle is kept so Dispose can unpublish this object.
		prvPublished = TestRemoting.Publish(Log, "WellavexEventWinService/LoggerEventLog");
	}

	public void Dispose()
	{
		// Monitoring stops before the object is unpublished and the log disposed, and the folder
		// goes last, once nothing uses it.
		Log.pubStopMonitoring();
		prvPublished.Dispose();
		EventServer.WELLAVEXLog.pubWELLAVEXLog.pubEventLog.Dispose();
		File.Delete("EventControlSettings.xml");
		Directory.Delete(Folder, true);
	}
}

public class EventLogTests : IClassFixture<EventLogFixture>
{
	EventLogFixture prvFixture;
	public EventLogTests(EventLogFixture fixture) { prvFixture = fixture; }

	/// <summary>
	/// Settings are written before the plugin is created and attached, so they are in place when
	/// the connection is made, and a dead connection fails the test at once.
	/// </summary>
	static CPlugin Connect(bool onlyLoggerEvents, int maxEvents)
	{
		EventControlSettings settings = new EventControlSettings();
		settings.pubShowOnlyLoggerEvents = onlyLoggerEvents;
		settings.pubMaxEventsNumber = maxEvents;
		settings.pubWriteSettings();
		CPlugin plugin = new CPlugin();
		EventPluginConnection.EventPluginConnection connection = new EventPluginConnection.EventPluginConnection();
		connection.pubAttachToPlugin(plugin);
		connection.pubConnectToLoggerServer(TestRemoting.Uri);
		Assert.True(connection.pubCheckConnection());
		return plugin;
	}

	/// <summary>
	/// This assumes the control's first child is a DataGrid bound to a DataView; any other layout
	/// throws InvalidCastException.
	/// </summary>
	static DataView View(Control control) { return (DataView)((DataGrid)control.Controls[0]).DataSource; }

	[Fact]
	public void EntriesWrittenAfterConnectingGrowTheViewUpToItsMaximum()
	{
		EventLog.WriteEntry("BraneNo", "before connecting");
		int first = new EventLog("Application").Entries.Count;
		// The maximum sits three above the current count, so the view must drop older rows while
		// adding new ones. For example, with first = 10 the limit is 13, and after five writes the
		// view holds 13 rows ending with the fifth message.
		CPlugin plugin = Connect(false, first + 3);
		DataView view = View(plugin.GetControl());
		Assert.Equal(first, view.Count);
		for (int i = 1; i <= 5; i++)
			EventLog.WriteEntry("TorraNix", "after connecting " + i);
		// Polls up to 200 times at 25 ms, about five seconds, pumping Windows messages so that
		// updates arriving through the message loop are applied.
		for (int i = 0; i < 200 && (string)view[view.Count - 1]["Message"] != "after connecting 5"; i++)
		{
			Application.DoEvents();
			Thread.Sleep(25);
		}
		Assert.Equal(first + 3, view.Count);
		Assert.Equal("after connecting 5", view[view.Count - 1]["Message"]);
		plugin.ReleasePlugin();
	}

	[Fact]
	public void AMessageForTheNextEntryShowsItInTheView()
	{
		EventLog.WriteEntry("BraneNo", "shown on connecting");
		CPlugin plugin = Connect(false, 200);
		Control control = plugin.GetControl();
		// The handle is created before the message is sent, and the assertion makes the test fail
		// early if it was not.
		control.CreateControl();
		Assert.True(control.IsHandleCreated);
		DataView view = View(control);
		EventLog.WriteEntry("BraneNo", "told by message");
		EventLogEntryCollection entries = new EventLog("Application").Entries;
		// Hands the plugin the newest entry directly instead of waiting for it to notice the
		// write.
		plugin.pubMessageEvent(new EventLogEntryInfo(entries[entries.Count - 1]));
		// A shorter poll of up to 40 rounds of 25 ms, about one second.
		for (int i = 0; i < 40 && (string)view[view.Count - 1]["Message"] != "told by message"; i++)
		{
			Application.DoEvents();
			Thread.Sleep(25);
		}
		Assert.Equal("told by message", view[view.Count - 1]["Message"]);
		plugin.ReleasePlugin();
	}

	[Fact]
	public void OnlyLoggerEventsShowsTheSuiteSourcesAlone()
	{
		EventLog.WriteEntry("OtherProgram", "not the logger's");
		EventLog.WriteEntry("ControlServer", "the logger's", EventLogEntryType.Error);
		CPlugin plugin = Connect(true, 200);
		DataView view = View(plugin.GetControl());
		ArrayList sources = new ArrayList();
		for (int i = 0; i < prvFixture.Log.pubGetSourcesNumber(); i++)
			sources.Add(prvFixture.Log.pubGetSourceName(i));
		// The view must show some rows and hide others, which shows the filter narrows the table
		// rather than emptying it.
		Assert.True(view.Count > 0 && view.Count < view.Table.Rows.Count);
		foreach (DataRowView row in view)
			Assert.True(sources.Contains(row["Source"]));
		// The ControlServer error was written after the other program's entry, so it is the last
		// visible row.
		Assert.Equal("Error", view[view.Count - 1]["Type"]);
		plugin.ReleasePlugin();
	}

	[Fact]
	public void StartingFromAKnownIndexGivesTheEntriesAfterIt()
	{
		EventLog.WriteEntry("BraneNo", "known");
		EventLog.WriteEntry("BraneNo", "later 1");
		EventLog.WriteEntry("BraneNo", "later 2");
		// The assertions treat index 0 as the oldest of the last three entries, the one written as
		// known.
		ArrayList last = prvFixture.Log.pubGetEventLogArray(3);
		ArrayList after = prvFixture.Log.pubGetEventLogArrayStartingFrom(((EventLogEntryInfo)last[0]).pubIndex);
		Assert.Equal(2, after.Count);
		Assert.Equal("later 1", ((EventLogEntryInfo)after[0]).pubMessage);
		Assert.Equal("later 2", ((EventLogEntryInfo)after[1]).pubMessage);
		// Starting from the newest index gives nothing, and that index equals the log's current
		// index.
		Assert.Empty(prvFixture.Log.pubGetEventLogArrayStartingFrom(((EventLogEntryInfo)last[2]).pubIndex));
		Assert.Equal(((EventLogEntryInfo)last[2]).pubIndex, prvFixture.Log.pubGetCurrentIndex());
	}

	[Fact]
	public void TimeFilterGivesOnlyTheEntriesInItsRange()
	{
		EventLog.WriteEntry("BraneNo", "in range");
		DateTime now = DateTime.Now;
		// The two-minute window around now must end with the entry just written, while a window an
		// hour ahead is empty.
		ArrayList inRange = prvFixture.Log.pubGetEventLogFilteredByTimeArray(now.AddMinutes(-1), now.AddMinutes(1));
		Assert.Equal("in range", ((EventLogEntryInfo)inRange[inRange.Count - 1]).pubMessage);
		Assert.Empty(prvFixture.Log.pubGetEventLogFilteredByTimeArray(now.AddHours(1), now.AddHours(2)));
	}
}
