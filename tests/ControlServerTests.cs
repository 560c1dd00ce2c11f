/*
 * Tests ControlServer.LoggerConfig both directly and through remoting. It runs on copies of bin's
 * Logger.ini and LoggerCatalog.xml in a fresh temp folder, and each test gets a new LoggerConfig
 * over them. IniValue reads the file itself through ConfigFile.IniFile, so the asserts check what
 * reached the disk and not only the server's memory. The tests cover section numbering,
 * notification of edits, a recomputed dependency, clamping, and an edit refused while the file is
 * locked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using ConfigPluginTypes;
using Xunit;

public class ControlServerTests : IDisposable
{
	/// <summary>
	/// The Guid suffix keeps each test instance in a folder of its own.
	/// </summary>
	string prvFolder = Path.Combine(Path.GetTempPath(), "ControlServerTests" + Guid.NewGuid().ToString("N"));
	string prvIni;
	ControlServer.LoggerConfig prvConfig;

	public ControlServerTests()
	{
		Directory.CreateDirectory(prvFolder);
		prvIni = Path.Combine(prvFolder, "Logger.ini");
		string bin = AppDomain.CurrentDomain.BaseDirectory;
		File.Copy(Path.Combine(bin, "Logger.ini"), prvIni);
		File.Copy(Path.Combine(bin, "LoggerCatalog.xml"), Path.Combine(prvFolder, "LoggerCatalog.xml"));
		prvConfig = new ControlServer.LoggerConfig(prvIni, Path.Combine(prvFolder, "LoggerCatalog.xml"));
	}

	public void Dispose()
	{
		Directory.Delete(prvFolder, true);
	}

	/// <summary>The console's configuration plug-in, hearing the notifications itself.</summary>
	public class ListeningPlugin : ConfigPlugin.CPlugin, IConfigNotificator
	{
		public List<ConfigurationEventArgs> pubHeard = new List<ConfigurationEventArgs>();
		/// <summary>
		/// The class names IConfigNotificator again, so calls through the interface reach these
		/// hiding methods and are recorded here.
		/// </summary>
		public new void pubNewConfigurationEvent(ConfigurationEventArgs locEvent) { pubHeard.Add(locEvent); }
		public new void pubNewSettingsEvent() { }
	}

	public class FailingNotificator : MarshalByRefObject, IConfigNotificator
	{
		public int pubCalls;
		/// <summary>
		/// Counts the call and then throws. The remoting test expects one call over two edits.
		/// </summary>
		public void pubNewConfigurationEvent(ConfigurationEventArgs locEvent) { pubCalls++; throw new InvalidOperationException(); }
		public void pubNewSettingsEvent() { }
	}

	string IniValue(string section, string key)
	{
		ConfigFile.IniFile ini = new ConfigFile.IniFile(prvIni);
		// BeginRead must succeed, and EndRead runs in finally even if GetValue throws.
		Assert.True(ini.BeginRead(1000));
		try { return ini.GetValue(section, key); } finally { ini.EndRead(); }
	}

	[Fact]
	public void ServesEachInstanceOfAnIndexableSectionAfterTheOtherWithItsValues()
	{
		// system, Device01-02, Line01-08
		Assert.Equal(11, prvConfig.GetSectionNumber());
		Assert.Equal("system", prvConfig.GetSectionInfo(0).pubSectionName);
		Assert.Equal("PurgeMode", prvConfig.GetParameter_Info(0, 0).pubParameterName);
		// Index 5 is Line03: system is 0, Device01-02 are 1-2, Line01 is 3.
		// pubIndexableSectionCount is its place among the Line sections, 2, and
		// pubIndexableSectionNumber is how many there are, 8.
		SectionInfo line = prvConfig.GetSectionInfo(5);
		Assert.Equal("Line", line.pubSectionName);
		Assert.Equal(2, line.pubIndexableSectionCount);
		Assert.Equal(8, line.pubIndexableSectionNumber);
		Assert.Equal(3, line.pubParameterNumber);
		Assert.Equal(2, prvConfig.GetSectionInfoByName("Device02").pubIndexableSectionNumber);
		Assert.Equal(5, prvConfig.GetSectionInfoByName("Line06").pubIndexableSectionCount);
		Assert.Equal("-25", prvConfig.GetParameterValue("Line06", "VoxTriggerLevel"));
		// Lower-case "line08" and "mode" are still found, so name lookup here ignores case.
		Assert.Equal("external", prvConfig.GetParameter_InfoByName("line08", "mode").pubParameterValue);
		// Line09 lies past the eight lines, and NoSuchKey is absent, so both give null.
		Assert.Null(prvConfig.GetSectionInfoByName("Line09"));
		Assert.Null(prvConfig.GetParameterValue("Line01", "NoSuchKey"));
		Assert.Equal(7, prvConfig.GetParameter_InfoByName("Line01", "Mode").pubParameterPossibleValue.Count);
		Assert.Equal(1, prvConfig.GetDependencyNumber());
		Assert.True(prvConfig.WasStarted());
	}

	[Fact]
	public void EditsThroughTheConnectionReachTheFileAndEveryNotificator()
	{
		using (TestRemoting.Publish(prvConfig, "ControlServer/LoggerConfig"))
		{
			ListeningPlugin plugin = new ListeningPlugin();
			ConfigPluginConnection.ConfigPluginConnection connection = new ConfigPluginConnection.ConfigPluginConnection();
			connection.pubAttachToPlugin(plugin);
			connection.pubConnectToLoggerServer(TestRemoting.Uri);
			Assert.True(connection.pubCheckConnection());
			FailingNotificator failing = new FailingNotificator();
			ILoggerConfig proxy = (ILoggerConfig)Activator.GetObject(typeof(ILoggerConfig), TestRemoting.Uri + "/ControlServer/LoggerConfig");
			proxy.SetConfigNotificator(failing);

			// The ID taken before the edits should be the previous ID of the first notification.
			// Each later event then chains to the one before it.
			string firstID = proxy.GetConfigurationID();
			// Line03 is the sixth section; ChannelName its first parameter
			Assert.True(proxy.SetParameterValue(5, 0, "Desk"));
			Assert.True(proxy.SetParameterValues1(new ArrayList { new Parameter_Value1("Line07", "Mode", "vox") }));
			Assert.Equal("Desk", IniValue("Line03", "ChannelName"));
			Assert.Equal("vox", IniValue("Line07", "Mode"));
			Assert.Equal("vox", proxy.GetParameterValue("Line07", "Mode"));

			// One event reaches the plug-in per edit. The failing notificator, which threw on the
			// first, is not called again.
			Assert.Equal(2, plugin.pubHeard.Count);
			Assert.Equal(firstID, plugin.pubHeard[0].pubPreviousConfigurationID);
			Assert.Equal(plugin.pubHeard[0].pubNewConfigurationID, plugin.pubHeard[1].pubPreviousConfigurationID);
			Assert.Equal(proxy.GetConfigurationID(), plugin.pubHeard[1].pubNewConfigurationID);
			Parameter_Value heard = (Parameter_Value)plugin.pubHeard[1].parChangedParameters[0];
			// Changed parameters are reported by flat section index: Line07 is 3 + 6 = 9, and Mode
			// is parameter 1.
			Assert.Equal(new object[] { 9, 1, "vox" }, new object[] { heard.pubSectionCount, heard.pubParameterCount, heard.pubParameterValue });
			Assert.Equal(1, failing.pubCalls);

			connection.pubDisconnectFromLoggerServer();
			// After the plug-in disconnects, edits still succeed, but nothing more reaches it.
			Assert.True(proxy.SetParameterValue("Line07", "Mode", "disable"));
			Assert.Equal(2, plugin.pubHeard.Count);
		}
	}

	[Fact]
	public void ADependencyIsRecomputedAndSavedWithTheEdit()
	{
		// Days 10 gives MaxMegabytes 10000, both in memory and in the file. With the file's Days
		// of 7 it is 7000, as the last test reads.
		Assert.True(prvConfig.SetParameterValue("system", "Days", "10"));
		Assert.Equal("10000", prvConfig.GetParameterValue("system", "MaxMegabytes"));
		Assert.Equal("10000", IniValue("system", "MaxMegabytes"));

		// an operand the configuration lacks yields no value, and the edit itself is still saved
		string catalog = Path.Combine(prvFolder, "LoggerCatalog.xml");
		// Replaces the MBPerDay name in the catalog with a key that does not exist. A LoggerConfig
		// over that catalog saves Days as 3 but leaves MaxMegabytes at 10000.
		File.WriteAllText(catalog, System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(catalog), "MBPerDay(</pubParameterName>\\s*<pubSectionName>)", "NoSuchKey$1"));
		ControlServer.LoggerConfig missing = new ControlServer.LoggerConfig(prvIni, catalog);
		Assert.True(missing.SetParameterValue("system", "Days", "3"));
		Assert.Equal("3", IniValue("system", "Days"));
		Assert.Equal("10000", IniValue("system", "MaxMegabytes"));
	}

	[Fact]
	public void AnOutOfRangeIntIsClampedAndAnUnchangedValueKeepsTheID()
	{
		string id = prvConfig.GetConfigurationID();
		// Parameter 4 of section 0 is system's Usage, and 250 is saved clamped to 100. Setting 100
		// again returns true but keeps the configuration ID.
		Assert.True(prvConfig.SetParameterValues(new ArrayList { new Parameter_Value(0, 4, "250") }));
		Assert.Equal("100", IniValue("system", "Usage"));
		id = prvConfig.GetConfigurationID();
		Assert.True(prvConfig.SetParameterValue("system", "Usage", "100"));
		Assert.Equal(id, prvConfig.GetConfigurationID());
		// Line09 does not exist, so the edit returns false.
		Assert.False(prvConfig.SetParameterValue("Line09", "Mode", "vox"));
	}

	[Fact]
	public void AnEditIsRefusedAndForgottenWhileTheFileIsHeldElsewhere()
	{
		string id = prvConfig.GetConfigurationID();
		// While the file is held exclusively the edit fails. Memory keeps Days 7, MaxMegabytes
		// 7000 and the old ID.
		using (new FileStream(prvIni, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
			Assert.False(prvConfig.SetParameterValue("system", "Days", "3"));
		Assert.Equal("7", prvConfig.GetParameterValue("system", "Days"));
		Assert.Equal("7000", prvConfig.GetParameterValue("system", "MaxMegabytes"));
		Assert.Equal(id, prvConfig.GetConfigurationID());
	}
}
