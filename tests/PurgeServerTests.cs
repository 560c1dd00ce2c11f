/*
 * Checks the purge service through RemotePurgeServer and PurgePluginConnection in a temporary
 * folder made the current directory. Its Logger.ini gives a 4 MB limit over one device of two
 * lines. Record writes 1 MB files with chosen write times, and PurgeSink keeps each event it hears
 * as a short text line under a lock. The test reads sizes through the control interface, starts
 * the server and waits for the purge to end. It then checks that the oldest file of the over-full
 * line went and that the events came in the expected order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using PurgePluginConnection;
using PurgePluginTypes;
using Xunit;

/// <summary>
/// The purge stand-in behind RemotePurgeServer on a temporary recordings folder, with its own
/// Logger.ini (one device of two lines) as the current directory's.
/// </summary>
public class PurgeServerTests : IDisposable
{
	string prvFolder = Path.Combine(Path.GetTempPath(), "purge" + Guid.NewGuid().ToString("N"));
	string prvCurrent = Directory.GetCurrentDirectory();

	public PurgeServerTests()
	{
		Directory.CreateDirectory(prvFolder);
		Directory.SetCurrentDirectory(prvFolder);
	}

	public void Dispose()
	{
		// The server stops before the directory is restored and the folder deleted.
		RemotePurgeServer.Instance.pubStop();
		Directory.SetCurrentDirectory(prvCurrent);
		Directory.Delete(prvFolder, true);
	}

	void WriteIni()
	{
		// MaxMegabytes=4 over two lines gives each line a 2 MB share, which the allocation values
		// asserted below reflect.
		File.WriteAllText("Logger.ini", "[system]\nPurgeMode=full\nMaxMegabytes=4\nUsage=100\nRecordsFolder=rec\nMinFreeMegabytes=0"
			+ "\n[Device01]\nType=F16W\nLines=2\n[Line01]\nMode=continuous\n[Line02]\nMode=vox\n");
	}

	/// <summary>A 1 MB recording in the line's folder, written the given day.</summary>
	static string Record(string line, string name, int day)
	{
		string path = Path.Combine("rec", line, name);
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		// Only the size matters: exactly 1 MB, so used space comes out in whole megabytes.
		File.WriteAllBytes(path, new byte[1024 * 1024]);
		File.SetLastWriteTimeUtc(path, new DateTime(2024, 1, day));
		return path;
	}

	static void WaitFor(Func<bool> condition)
	{
		// Up to 200 × 50 ms, about ten seconds, then asserts, so a timeout fails the test.
		for (int i = 0; i < 200 && !condition(); i++) Thread.Sleep(50);
		Assert.True(condition());
	}

	[Fact]
	public void PurgeKeepsEachLineInItsShareOldestFirstAndTheConnectionRelaysTheEvents()
	{
		WriteIni();
		// Age comes from write time, not the name: c.wav gets the earliest day and so is the
		// oldest, though it sorts last by name.
		string oldest = Record("Line01", "c.wav", 1), middle = Record("Line01", "a.wav", 2), newest = Record("Line01", "b.wav", 3);
		Record("Line02", "x.wav", 1);
		PurgeSink sink = new PurgeSink();
		PurgePluginConnection.PurgePluginConnection connection = new PurgePluginConnection.PurgePluginConnection();
		// The using block unpublishes the reflection object even when an assertion fails.
		using (TestRemoting.Publish(new PurgeReflection(), "TorraNix/PurgeReflection"))
		{
			connection.pubAttachToPlugin(sink);
			connection.pubConnectToLoggerServer(TestRemoting.Uri);
			IPurgeControl control = sink.prvControl;
			Assert.Equal(new[] { 1, 2, 3, 1, 2, 4, 4 }, new[] { control.pubGetPurgeDrivesNumber(), control.pubGetPurgeLinesNumber(),
				control.pubGetLineUsedSpace(0, 0), control.pubGetLineUsedSpace(0, 1), control.pubGetLineAllocSpace(0, 0),
				control.pubGetPurgeDriveUsedSpace(0), control.pubGetAllocSpace(0) });
			Assert.Equal(Path.Combine(prvFolder, "rec"), control.pubGetStoragePath(0));

			RemotePurgeServer.Instance.pubStart();
			WaitFor(() => sink.Events.Contains("purge False") && sink.Events.Contains("line 0 0 2"));
			connection.pubDisconnectFromLoggerServer();
			// Only the oldest file goes, because 3 MB less one file fits the 2 MB share and the
			// purge stops there.
			Assert.False(File.Exists(oldest));
			Assert.True(File.Exists(middle) && File.Exists(newest));
			Assert.Equal(2, control.pubGetLineUsedSpace(0, 0));
			// Only the first six events are checked, in the order they arrived.
			Assert.Equal(new[] { "drives 1", "lines 2", "purge True", "purge False", "line 0 0 2", "line 0 1 1" }, sink.Events.Take(6));
		}
	}

	public class PurgeSink : MarshalByRefObject, Common.IPlugin, IPurgePluginControl, IPurgeEvent
	{
		public IPurgeControl prvControl;
		public List<string> Events = new List<string>();
		/// <summary>
		/// Events are added under a lock because they can arrive on other threads while the test
		/// reads the list.
		/// </summary>
		void Add(string text) { lock (Events) Events.Add(text); }

		public IPurgeEvent pubGetIPurgeEventInterface() { return this; }
		public void pubSetPurgeControlInterface(IPurgeControl parPurgeControl) { prvControl = parPurgeControl; }
		public void pubPurgeEvent(PurgeEventArgs locEvent) { Add("purge " + locEvent.pubPurge); }
		public void pubPurgeLineEvent(PurgeLineEventArgs locEvent) { Add("line " + locEvent.pubChannelNumber + " " + locEvent.pubLineNumber + " " + locEvent.pubUsedDiskSpace); }
		public void pubPurgeDriveEvent(PurgeDriveEventArgs locEvent) { Add("drive " + locEvent.pubUsedDiskSpace); }
		public void pubPurgeDrivesNumberEvent(PurgeDrivesNumberEventArgs locEvent) { Add("drives " + locEvent.pubPurgeDrivesNumber); }
		public void pubPurgeLinesNumberEvent(PurgeLinesNumberEventArgs locEvent) { Add("lines " + locEvent.pubPurgeLinesNumber); }

		public Control GetControl() { return null; }
		public String GetCaption() { return null; }
		public Icon GetIcon() { return null; }
		public MenuItem[] GetMenu() { return null; }
		public String GetVersion() { return null; }
		public bool NeedThisConnection(string parConnectionName) { return false; }
		public void Connected(string parConnectionName) { }
		public void CheckControl() { }
		public void ReleasePlugin() { }
	}
}
