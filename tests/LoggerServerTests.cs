/*
 * Runs the LoggerServerHandler singleton against a Logger.ini written into a temporary current
 * directory and checks what LoggerPluginConnection hands a plugin. Sink implements the plugin and
 * reflection-event interfaces, keeps the common and reflection interfaces the connection gives it,
 * and counts level events; its flags make it throw or offer no event sink. The class publishes
 * CommonInformation and a LineLevelReflection kept in a field, so one test can read that
 * instance's private delegate field and watch subscribers being dropped. Tests poll with short
 * sleeps because levels arrive asynchronously.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Common;
using LoggerPluginConnection;
using LoggerPluginTypes;
using Xunit;

public class LoggerServerTests : IDisposable
{
	/// <summary>A plug-in as the console hands it to the connection, counting what it hears.</summary>
	public class Sink : MarshalByRefObject, IPlugin, ILoggerPluginControl, IReflectionEvent
	{
		public ICommon Common;
		public IReflectionControl Reflection;
		public int Levels;
		/// <summary>
		/// Throws makes pubLevelEvent fail after it has counted the event, and NoEvents makes the
		/// sink offer no event interface.
		/// </summary>
		public bool Throws, NoEvents;
		public Control GetControl() { return null; }
		public string GetCaption() { return ""; }
		public Icon GetIcon() { return null; }
		public MenuItem[] GetMenu() { return null; }
		public string GetVersion() { return ""; }
		public bool NeedThisConnection(string name) { return false; }
		public void Connected(string name) { }
		public void CheckControl() { }
		public void ReleasePlugin() { }
		/// <summary>
		/// A null result here is how a plugin without an event sink is modelled.
		/// </summary>
		public IReflectionEvent pubGetIReflectionEventInterface() { return NoEvents ? null : this; }
		public void pubSetReflectionControlInterface(IReflectionControl r) { Reflection = r; }
		public void pubSetCommonInterface(ICommon c) { Common = c; }
		public void pubValidate() { }
		public void pubLevelEvent(LevelEventArgs e)
		{
			// The count is raised with Interlocked because events can arrive on other threads
			// while the test reads it.
			Interlocked.Increment(ref Levels);
			if (Throws)
				throw new InvalidOperationException("gone");
		}
		public void pubLevelArrayEvent(int ch, object a) { }
		public void pubTrigerLevelEvent(TrigerLevelEventArgs e) { }
		public void pubVoxModeEvent(VoxModeEventArgs e) { }
		public void pubChannelInfoEvent(ChannelInfoEventArgs e) { }
		public void pubAllocatedSpaceEvent(AllocatedSpaceEventArgs e) { }
		public void pubLocalPathEvent(LocalPathEventArgs e) { }
		public void pubLineNameEvent(LineNameEventArgs e) { }
	}

	readonly string prvOldDirectory = Directory.GetCurrentDirectory();
	readonly string prvDirectory = Path.Combine(Path.GetTempPath(), "LoggerServerTests" + Guid.NewGuid().ToString("N"));
	/// <summary>
	/// Kept so a test can inspect the published instance itself rather than a proxy.
	/// </summary>
	readonly LineLevelReflection prvReflection = new LineLevelReflection();
	readonly IDisposable prvCommon, prvLevels;

	/// <summary>The handler over a Logger.ini of three lines and one, published as BraneNo publishes it.</summary>
	public LoggerServerTests()
	{
		Directory.CreateDirectory(prvDirectory);
		// One device of three lines and one of one line gives two channels and four lines in all,
		// as the first test asserts.
		File.WriteAllText(Path.Combine(prvDirectory, "Logger.ini"), "[system]\nRecordsFolder=records\nMaxMegabytes=70\n"
			+ "[Device01]\nType=F16W\nLines=3\n[Device02]\nType=F16W\nLines=1\n"
			+ "[Line01]\nChannelName=Desk\nMode=continuous\nVoxTriggerLevel=-30\n[Line02]\nChannelName=Radio\nMode=vox\nVoxTriggerLevel=-20\n"
			+ "[Line03]\nChannelName=Phone\nMode=disable\nVoxTriggerLevel=-30\n[Line04]\nChannelName=Gate\nMode=external\nVoxTriggerLevel=-12\n");
		Directory.SetCurrentDirectory(prvDirectory);
		LoggerServerHandler.Instance.pubStartServer();
		prvCommon = TestRemoting.Publish(new CommonInformation(), "BraneNo/CommonInformation");
		prvLevels = TestRemoting.Publish(prvReflection, "BraneNo/LineLevelReflection");
	}

	public void Dispose()
	{
		LoggerServerHandler.Instance.pubStopServer();
		prvCommon.Dispose();
		prvLevels.Dispose();
		Directory.SetCurrentDirectory(prvOldDirectory);
		Directory.Delete(prvDirectory, true);
	}

	static void WaitFor(Func<bool> done)
	{
		// Waits up to 200 × 25 ms, about five seconds, and returns either way, so callers assert
		// afterwards.
		for (int i = 0; i < 200 && !done(); i++)
			Thread.Sleep(25);
	}

	[Fact]
	public void ConnectionSeesTheLinesOfLoggerIniAndHearsLevels()
	{
		Sink sink = new Sink();
		LoggerPluginConnection.LoggerPluginConnection connection = new LoggerPluginConnection.LoggerPluginConnection();
		connection.pubAttachToPlugin(sink);
		// The state is -1 before connecting, 0 while connected and 1 once the server has stopped.
		Assert.Equal(-1, connection.pubGetServiceState());
		connection.pubConnectToLoggerServer(TestRemoting.Uri);
		try
		{
			Assert.Equal(2, sink.Common.pubGetChannelsNumber());
			Assert.Equal(3, sink.Common.pubGetLinesNumber(0));
			Assert.Equal(4, sink.Common.pubGetWholeLinesNumber());
			Assert.Equal("F16W", sink.Common.pubGetLoggerModel());
			// Indexes are zero-based: (0, 1) is Line02, Radio, and (1, 0) is Line04, Gate.
			Assert.Equal("Radio", sink.Reflection.pubGetLineName(0, 1));
			Assert.Equal("Gate", sink.Reflection.pubGetLineName(1, 0));
			Assert.Equal("vox", sink.Reflection.pubGetVoxMode(0, 1));
			Assert.Equal(-12, sink.Reflection.pubGetTrigerLevel(1, 0));
			WaitFor(() => sink.Levels > 0);
			Assert.True(sink.Levels > 0);

			// a plug-in with no event sink still gets the devices in the status bar
			LoggerPluginConnection.LoggerPluginConnection bare = new LoggerPluginConnection.LoggerPluginConnection();
			bare.pubAttachToPlugin(new Sink { NoEvents = true });
			bare.pubConnectToLoggerServer(TestRemoting.Uri);
			// The status text has one ';'-separated part per device, so two devices give two
			// parts.
			Assert.Equal(2, bare.pubGetStatusBarArgs().pubString.Split(';').Length);

			Assert.Equal(0, connection.pubGetServiceState());
			LoggerServerHandler.Instance.pubStopServer();
			Assert.Equal(1, connection.pubGetServiceState());
		}
		finally
		{
			connection.pubDisconnectFromLoggerServer();
		}
	}

	/// <summary>A sink that keeps the highest level handed to it on the thread that shows the plug-in.</summary>
	public class ShownLevelSink : Sink, IReflectionEvent
	{
		public Thread Shower;
		public int Highest = -1;
		/// <summary>
		/// new hides Sink's method, and listing IReflectionEvent again on this class remaps that
		/// interface to this version, so calls made through the interface land here.
		/// </summary>
		public new void pubLevelEvent(LevelEventArgs e)
		{
			// Only levels delivered on the test thread count, so they must be handed over during
			// the call to pubPluginVisibleChanged itself.
			if (Thread.CurrentThread == Shower)
				Highest = Math.Max(Highest, e.pubLevel);
		}
	}

	[Fact]
	public void ShowingThePluginHandsItEachLinesLevel()
	{
		ShownLevelSink sink = new ShownLevelSink();
		LoggerPluginConnection.LoggerPluginConnection connection = new LoggerPluginConnection.LoggerPluginConnection();
		connection.pubAttachToPlugin(sink);
		connection.pubConnectToLoggerServer(TestRemoting.Uri);
		try
		{
			Func<int> loudest = () => Math.Max(Math.Max(sink.Reflection.pubGetLevel(0, 0), sink.Reflection.pubGetLevel(0, 1)),
				Math.Max(sink.Reflection.pubGetLevel(0, 2), sink.Reflection.pubGetLevel(1, 0)));
			// Waits up to 800 × 25 ms, twenty seconds, until some line reads above 30, so there is
			// a nonzero level to hand over.
			for (int i = 0; i < 800 && loudest() <= 30; i++)
				Thread.Sleep(25);
			sink.Shower = Thread.CurrentThread;
			connection.pubPluginVisibleChanged(true);
			Assert.True(sink.Highest > 0);
		}
		finally
		{
			connection.pubDisconnectFromLoggerServer();
		}
	}

	[Fact]
	public void SubscriberWhoseCallThrowsIsDroppedWhileAnotherStillHears()
	{
		Sink good = new Sink(), bad = new Sink { Throws = true };
		// Subscribing through the proxy sends the delegates across the channel, and the sink
		// objects are reached back by reference because they are MarshalByRefObject.
		IReflectionControl control = (IReflectionControl)Activator.GetObject(typeof(LineLevelReflection), TestRemoting.Uri + "/BraneNo/LineLevelReflection");
		LineLevelReflection reflection = (LineLevelReflection)control;
		reflection.dlgLevel += good.pubLevelEvent;
		reflection.dlgLevel += bad.pubLevelEvent;
		control.pubStartMonitoring();
		try
		{
			// Reads the private delegate field of the real published instance, not of the proxy.
			FieldInfo field = typeof(LineLevelReflection).GetField("dlgLevel", BindingFlags.Instance | BindingFlags.NonPublic);
			// Waits until a single subscriber remains, which means the throwing one has been
			// removed.
			WaitFor(() => ((Delegate)field.GetValue(prvReflection)).GetInvocationList().Length == 1);
			// The count is taken after the removal, so a later rise shows the good sink keeps
			// hearing.
			int heard = good.Levels;
			WaitFor(() => good.Levels > heard);
			Assert.True(bad.Levels > 0);
			Assert.Single(((Delegate)field.GetValue(prvReflection)).GetInvocationList());
			Assert.True(good.Levels > heard);
		}
		finally
		{
			control.pubStopMonitoring();
		}
	}
}
