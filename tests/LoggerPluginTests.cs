/*
 * Tests the logger plugin against a ControlServer LoggerConfig working on copies of Logger.ini and
 * LoggerCatalog.xml. The copies sit in a per-test temporary folder that is also made the current
 * directory. The constructor starts the LoggerServerHandler singleton and publishes the config,
 * CommonInformation and LineLevelReflection on the shared test channel. Dispose stops the server,
 * unpublishes those objects, restores the directory and deletes the folder. Tests reach the
 * published objects through remoting proxies, drive VuMeter widgets by invoking Control's
 * protected event methods through reflection, and confirm edits by reading Logger.ini back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ConfigPluginTypes;
using LoggerPlugin;
using LoggerPluginConnection;
using LoggerPluginTypes;
using VuMeterLibrary;
using Xunit;

public class LoggerPluginTests : IDisposable
{
	/// <summary>
	/// Saved at construction so Dispose can restore it; xunit builds a new instance per test, so
	/// each test gets its own folder and copies.
	/// </summary>
	readonly string prvOldDir = Directory.GetCurrentDirectory();
	readonly string prvDir = Path.Combine(Path.GetTempPath(), "loggerplugin" + Guid.NewGuid().ToString("N"));
	readonly string prvIni, prvCatalog;
	readonly IDisposable[] prvPublished;

	/// <summary>ControlServer's LoggerConfig and the logger (over its stand-in) on a copy of Logger.ini, published as their servers do.</summary>
	public LoggerPluginTests()
	{
		Directory.CreateDirectory(prvDir);
		string bin = AppDomain.CurrentDomain.BaseDirectory;
		prvIni = Path.Combine(prvDir, "Logger.ini");
		prvCatalog = Path.Combine(prvDir, "LoggerCatalog.xml");
		// Tests edit only these copies, never the files in the build output.
		File.Copy(Path.Combine(bin, "Logger.ini"), prvIni);
		File.Copy(Path.Combine(bin, "LoggerCatalog.xml"), prvCatalog);
		// The folder is made current before the server starts, so relative file names resolve
		// inside it.
		Directory.SetCurrentDirectory(prvDir);
		LoggerServerHandler.Instance.pubStartServer();
		prvPublished = new IDisposable[] {
			TestRemoting.Publish(new ControlServer.LoggerConfig(prvIni, prvCatalog), "ControlServer/LoggerConfig"),
			TestRemoting.Publish(new CommonInformation(), "BraneNo/CommonInformation"),
			TestRemoting.Publish(new LineLevelReflection(), "BraneNo/LineLevelReflection") };
	}

	public void Dispose()
	{
		LoggerServerHandler.Instance.pubStopServer();
		foreach (IDisposable p in prvPublished)
			p.Dispose();
		Directory.SetCurrentDirectory(prvOldDir);
		// A failed cleanup is swallowed so it never fails a test whose assertions passed.
		try { Directory.Delete(prvDir, true); } catch { }
	}

	/// <summary>
	/// Returns a client proxy for the object published at objectUri; Activator.GetObject does not
	/// contact the server until the first call.
	/// </summary>
	static T Remote<T>(string objectUri) { return (T)Activator.GetObject(typeof(T), TestRemoting.Uri + "/" + objectUri); }

	/// <summary>The file's value, as a restarted ControlServer reads it.</summary>
	string Saved(string section, string parameter)
	{
		// A new instance per call reads the file as it is now, so an edit only counts once it has
		// been written to disk.
		return new ControlServer.LoggerConfig(prvIni, prvCatalog).GetParameterValue(section, parameter);
	}

	[Fact]
	public void KeeperSnapshotMatchesLoggerIniAndTellsSignificantChangesFromLevels()
	{
		LoggerConfigKeeper keeper = new LoggerConfigKeeper();
		// Before any interface is set, the keeper has nothing to snapshot and returns null.
		Assert.Null(keeper.ExtractConfig());
		keeper.SetLoggerConfig(Remote<ILoggerConfig>("ControlServer/LoggerConfig"));
		keeper.SetCommonConfig(Remote<CommonInformation>("BraneNo/CommonInformation"));
		keeper.SetLineReflection(Remote<LineLevelReflection>("BraneNo/LineLevelReflection"));

		LoggerConfigKeeper.ConfigSnapshot first = keeper.ExtractConfig();
		// Two devices of four lines each, matching the copied Logger.ini.
		Assert.Equal(new[] { 4, 4 }, Array.ConvertAll(first.lines, l => l.Length));
		LoggerConfigKeeper.LineInfo line6 = first.lines[1][1];
		Assert.Equal(new object[] { "Line 6", "vox", -25f, true }, new object[] { line6.name, line6.recordingMode, line6.triggerLevel, line6.isTriggerLevelEnabled });
		Assert.Equal(new[] { "CNT", "VOX", "OFF", "LPS", "EXT", "CMP", "N/A" }, line6.allRecordingModes);
		Assert.Equal(new object[] { "Line 8", "external", false }, new object[] { first.lines[1][3].name, first.lines[1][3].recordingMode, first.lines[1][3].isTriggerLevelEnabled });
		Assert.Equal(-30f, first.minLevel);
		Assert.Equal("F16W", keeper.ExtractStatus().loggerModel);

		LoggerConfigKeeper.ConfigSnapshot later = keeper.ExtractConfig();
		// Polls up to 100 times at 50 ms for line one's level to move, since levels change while
		// the server runs.
		for (int i = 0; i < 100 && later.lines[0][0].level == first.lines[0][0].level; i++)
		{
			Thread.Sleep(50);
			later = keeper.ExtractConfig();
		}
		Assert.NotEqual(first.lines[0][0].level, later.lines[0][0].level);
		// A moved level alone is not a significant change, while a changed line mode below must be
		// one.
		Assert.False(later.IsSignificantlyChangedSince(first));

		keeper.UpdateConfigParameter("Line03", "Mode", "vox");
		Assert.True(keeper.ExtractConfig().IsSignificantlyChangedSince(later));
	}

	[Fact]
	public void NameModeAndTriggerLevelEditedOnTheMetersLandInLoggerIni()
	{
		CPlugin plugin = new CPlugin();
		LoggerPluginConnection.LoggerPluginConnection connection = new LoggerPluginConnection.LoggerPluginConnection();
		connection.pubAttachToPlugin(plugin);
		connection.pubConnectToLoggerServer(TestRemoting.Uri);
		plugin.pubSetLoggerConfigInterface(Remote<ILoggerConfig>("ControlServer/LoggerConfig"));
		// A shown form gives the controls real handles and sizes, and the bar drag below depends
		// on the bar's width.
		Form form = new Form { Size = new Size(800, 400) };
		try
		{
			plugin.CheckControl();
			Control control = plugin.GetControl();
			control.Dock = DockStyle.Fill;
			form.Controls.Add(control);
			form.Show();

			((TabControl)Find(control, c => c is TabControl)).SelectedIndex = 1;
			// Clicking the name label starts the edit, and a carriage-return key press commits the
			// typed name.
			Raise(Meter(control, 8).Controls["prvLineNameLabel"], "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0));
			TextBox name = (TextBox)Meter(control, 8).Controls["prvLineNameTextBox"];
			name.Text = "Studio B";
			Raise(name, "OnKeyPress", new KeyPressEventArgs('\r'));

			// Picks OFF from the mode label's context menu, which is saved as disable, as asserted
			// below.
			foreach (MenuItem mode in Meter(control, 5).Controls["prvLineModeLabel"].ContextMenu.MenuItems)
				if (mode.Text == "OFF")
					mode.PerformClick();

			Control bar = Meter(control, 2).Controls["prvProgressBar"];
			// Press near the bar's left edge, drag to its middle and release there, at x = 2 +
			// (Width - 5) / 2; a width of 205 gives x = 102. The saved trigger is expected to be
			// -13.
			Raise(bar, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 3, 2, 0));
			Raise(bar, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 2 + (bar.Width - 5) / 2, 2, 0));
			Raise(bar, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 2 + (bar.Width - 5) / 2, 2, 0));

			Assert.Equal("Studio B", Saved("Line08", "ChannelName"));
			Assert.Equal("disable", Saved("Line05", "Mode"));
			Assert.Equal("-13", Saved("Line02", "VoxTriggerLevel"));
			// After CheckControl the label must still show the saved name.
			plugin.CheckControl();
			Assert.Equal("Studio B", Meter(control, 8).Controls["prvLineNameLabel"].Text);
		}
		finally
		{
			// Runs even after a failed assertion, so the connection and the form do not carry over
			// into later tests.
			connection.pubDisconnectFromLoggerServer();
			plugin.ReleasePlugin();
			form.Dispose();
		}
	}

	/// <summary>
	/// Depth-first search that returns the first match in Controls order, or null when nothing
	/// matches.
	/// </summary>
	static Control Find(Control root, Func<Control, bool> match)
	{
		foreach (Control c in root.Controls)
		{
			Control found = match(c) ? c : Find(c, match);
			if (found != null)
				return found;
		}
		return null;
	}

	/// <summary>The meter whose number label shows n (gnum + 1).</summary>
	static Control Meter(Control root, int n)
	{
		// Every VuMeter must have a prvLineNumberLabel child, because the indexer returns null for
		// a missing name and the Text call then throws.
		return Find(root, c => c is VuMeter && c.Controls["prvLineNumberLabel"].Text == n.ToString());
	}

	static void Raise(Control c, string method, EventArgs e)
	{
		// Calls the protected OnXxx method declared on Control, so the control's own handlers run
		// as they would for real input. A mistyped name makes GetMethod return null, and Invoke
		// then throws.
		typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { e });
	}

	[Fact]
	public void VuMeterControlRaisesEditsWithChannelLineAndGlobalNumber()
	{
		using (VuMeterControl control = new VuMeterControl { Size = new Size(700, 400) })
		{
			var heard = new List<string>();
			control.LineNameChanged += (s, ch, line, gnum, v) => heard.Add($"name {ch} {line} {gnum} {v}");
			control.LineRecordingModeChanged += (s, ch, line, gnum, v) => heard.Add($"mode {ch} {line} {gnum} {v}");
			control.LineTriggerLevelChanged += (s, ch, line, gnum, v) => heard.Add($"trigger {ch} {line} {gnum} {v}");
			control.SetChannels(new int[] { 4, 4 });
			control.SetLineRecordingModes(1, 1, new string[] { "CNT", "VOX", "OFF" });
			control.SetLineRecordingMode(1, 1, "CNT");
			control.SetLineTriggerLevel(1, 2, -30);
			control.SetLineTriggerLevelEnabled(1, 2, true);

			TextBox name = (TextBox)Meter(control, 4).Controls["prvLineNameTextBox"];
			name.Text = "Studio";
			Raise(name, "OnKeyPress", new KeyPressEventArgs('\r'));

			((VuMeter)Meter(control, 6)).pubResetModes();
			control.SetLineRecordingModes(1, 1, new string[] { "CNT", "VOX", "OFF" });
			Meter(control, 6).Controls["prvLineModeLabel"].ContextMenu.MenuItems[1].PerformClick();

			Control bar = Meter(control, 7).Controls["prvProgressBar"];
			// A click with no drag leaves the trigger at -30, yet an event still fires with that
			// value.
			Raise(bar, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 3, 2, 0));
			Raise(bar, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 3, 2, 0));

			// The events are checked in order, each as channel, line, global number and value.
			Assert.Equal(new[] { "name 0 3 3 Studio", "mode 1 1 5 VOX", "trigger 1 2 6 -30" }, heard);
		}
	}
}
