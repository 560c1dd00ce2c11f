/*
 * Each test may first write the plug-in's settings file or edit the catalog text. Show then
 * publishes a LoggerConfig over that catalog and connects a new plug-in to it. Dispose checks the
 * connection and the published handle for null because one test never calls Show. The tests cover
 * a save blocked by a locked Logger.ini, a settings file taking a lacking section from its
 * defaults file, and range handling of edited values.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using ConfigControlSettingsNmSp;
using Xunit;

/// <summary>
/// The console's Logger Configuration against ControlServer's LoggerConfig, on copies of bin/'s
/// Logger.ini and LoggerCatalog.xml in a folder of their own, which is also the working folder
/// where the plug-in keeps its settings.
/// </summary>
public class ConfigPluginTests : IDisposable
{
	/// <summary>
	/// The Guid suffix gives each test instance its own folder.
	/// </summary>
	string prvDir = Path.Combine(Path.GetTempPath(), "configplugin" + Guid.NewGuid().ToString("N"));
	string prvOldDir = Directory.GetCurrentDirectory();
	string prvIni;
	IDisposable prvPublished;
	ConfigPluginConnection.ConfigPluginConnection prvConnection;
	Form prvForm = new Form();

	public ConfigPluginTests()
	{
		Directory.CreateDirectory(prvDir);
		prvIni = Path.Combine(prvDir, "Logger.ini");
		File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logger.ini"), prvIni);
		// The working directory moves before any test runs, so settings files the tests write land
		// in the temp folder.
		Directory.SetCurrentDirectory(prvDir);
	}

	public void Dispose()
	{
		// SettingsTakeTheDefaultsOfASectionTheyLack never calls Show, so both of these can still
		// be null here.
		if (prvConnection != null)
			prvConnection.pubDisconnectFromLoggerServer();
		prvForm.Close();
		if (prvPublished != null)
			prvPublished.Dispose();
		Directory.SetCurrentDirectory(prvOldDir);
		try { Directory.Delete(prvDir, true); } catch { }
	}

	/// <summary>Serves bin/'s catalog as edited, and shows the plug-in's control connected to it.</summary>
	Control Show(Func<string, string> parEditCatalog)
	{
		string catalog = Path.Combine(prvDir, "LoggerCatalog.xml");
		// parEditCatalog gets bin's catalog text and returns the text to serve. The ini served is
		// the copy made in the constructor.
		File.WriteAllText(catalog, parEditCatalog(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LoggerCatalog.xml"))));
		prvPublished = TestRemoting.Publish(new ControlServer.LoggerConfig(prvIni, catalog), "ControlServer/LoggerConfig");
		ConfigPlugin.CPlugin plugin = new ConfigPlugin.CPlugin();
		prvConnection = new ConfigPluginConnection.ConfigPluginConnection();
		prvConnection.pubAttachToPlugin(plugin);
		prvConnection.pubConnectToLoggerServer(TestRemoting.Uri);
		Control control = plugin.GetControl();
		prvForm.Controls.Add(control);
		prvForm.Show();
		return control;
	}

	[Fact]
	public void AnEditWithoutDependenciesOrSummaryRowIsSavedOnceTheFileIsFree()
	{
		ConfigControlSettings settings = new ConfigControlSettings();
		((SectionSettings)settings.pubSections[settings.pubFindSection("system")]).pubEnable = false;
		// The settings are written before Show so that the control reads them when it is created.
		settings.pubWriteSettings();
		// With Singleline the pattern runs from the first <Dependency_Info> to the last
		// </Dependency_Info>, so the catalog is left with no dependencies.
		Control control = Show(c => Regex.Replace(c, "<Dependency_Info>.*</Dependency_Info>", "", RegexOptions.Singleline));
		Control[] children = control.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>()).ToArray();
		Button save = children.OfType<Button>().Single(b => b.Text == "Save");
		// the summary shows Device first now; the section combo box picks system
		children.OfType<ComboBox>().Single().SelectedIndex = 0;

		TypeDescriptor.GetProperties(control)["Minimum free space, MB"].SetValue(control, "600");
		// FileShare.None keeps Logger.ini held while the first Save runs. Save must stay enabled
		// afterwards, keeping the edit pending, and the second click after the stream is closed
		// writes it.
		using (new FileStream(prvIni, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
			save.PerformClick();
		Assert.True(save.Enabled);
		save.PerformClick();
		Assert.Contains("MinFreeMegabytes=600", File.ReadAllText(prvIni));
	}

	[Fact]
	public void SettingsTakeTheDefaultsOfASectionTheyLack()
	{
		// Mode in the Line section is disabled and saved, then the file is renamed to
		// ConfigControlSettings.def to act as the defaults.
		ConfigControlSettings defaults = new ConfigControlSettings();
		SectionSettings line = (SectionSettings)defaults.pubSections[defaults.pubFindSection("Line")];
		((ParameterSettings)line.pubParameters[line.pubFindParameter("Mode")]).pubEnable = false;
		defaults.pubWriteSettings();
		File.Move("ConfigControlSettings.xml", "ConfigControlSettings.def");
		ConfigControlSettings mine = new ConfigControlSettings();
		mine.pubFindSection("system");
		// The new ConfigControlSettings.xml only has what a fresh object gets from
		// pubFindSection("system"). Reading it back must still give Line's Mode as disabled, taken
		// from the .def file.
		mine.pubWriteSettings();

		ConfigControlSettings read = (ConfigControlSettings)ConfigControlSettings.pubReadSettings();
		line = (SectionSettings)read.pubSections[read.pubFindSection("Line")];
		Assert.False(((ParameterSettings)line.pubParameters[line.pubFindParameter("Mode")]).pubEnable);
	}

	/// <summary>What the property grid hands a drop-down editor; the drop-down closes at once.</summary>
	class DropDown : IServiceProvider, ITypeDescriptorContext, IWindowsFormsEditorService
	{
		public PropertyDescriptor PropertyDescriptor { get; set; }
		public IContainer Container { get { return null; } }
		public object Instance { get { return null; } }
		/// <summary>
		/// Returns itself for any service type, so the editor finds its IWindowsFormsEditorService
		/// here.
		/// </summary>
		public object GetService(Type parType) { return this; }
		public void OnComponentChanged() { }
		public bool OnComponentChanging() { return true; }
		/// <summary>
		/// Returns at once, so the editor gets back what its drop-down control holds with no user
		/// input.
		/// </summary>
		public void DropDownControl(Control parControl) { }
		public void CloseDropDown() { }
		public DialogResult ShowDialog(Form parDialog) { return DialogResult.OK; }
	}

	[Fact]
	public void OnOffIntegerAndUnboundedFloatEditsStayInRange()
	{
		// Adds two parameters before the first </pubParameters>: Gain, int_yes_no with default 5
		// and range 0..10, and Level, float with default 1.5, precision 1 and no bounds.
		Control control = Show(c => c.Insert(c.IndexOf("</pubParameters>"),
			"<Parameter_Info><pubParameterName>Gain</pubParameterName><pubParameterType>int_yes_no</pubParameterType>" +
			"<pubParameterDefaultValue>5</pubParameterDefaultValue><pubParameterMaximum>10</pubParameterMaximum>" +
			"<pubParameterMinimum>0</pubParameterMinimum><pubParameterAlias>Gain</pubParameterAlias></Parameter_Info>" +
			"<Parameter_Info><pubParameterName>Level</pubParameterName><pubParameterType>float</pubParameterType>" +
			"<pubParameterDefaultValue>1.5</pubParameterDefaultValue><pubParameterPrecision>1</pubParameterPrecision>" +
			"<pubParameterAlias>Level</pubParameterAlias></Parameter_Info>"));
		PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(control);

		// "loud" is not a number, so Gain is expected to keep its default 5. "50" is clamped to
		// the maximum 10.
		properties["Gain"].SetValue(control, "loud");
		Assert.Equal("5", properties["Gain"].GetValue(control));
		properties["Gain"].SetValue(control, "50");
		Assert.Equal("10", properties["Gain"].GetValue(control));

		DropDown dropDown = new DropDown { PropertyDescriptor = properties["Level"] };
		UITypeEditor editor = (UITypeEditor)properties["Level"].GetEditor(typeof(UITypeEditor));
		// Left untouched, the float editor must return the current value as the decimal 1.5. The
		// cast to object makes the assert compare the boxed type as well.
		Assert.Equal((object)1.5m, editor.EditValue(dropDown, dropDown, properties["Level"].GetValue(control)));
	}
}
