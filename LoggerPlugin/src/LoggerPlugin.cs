/*
 * Saves the plugin's two view choices to LoggerPluginConfig.xml through
 * ObjectToFromFileSerializer. It also converts line recording modes between the configuration's
 * long names and the control's three-letter codes.
 */
using System;
using System.Xml.Serialization;
using Common;

using CControl = VuMeterLibrary.VuMeterControl;

using System.Windows.Forms;

using ConfigPluginTypes;
using LoggerPluginTypes;

using CSharpUtils;

namespace LoggerPlugin
{
public class LoggerPluginConfig : ObjectToFromFileSerializer
{
	/// <summary>
	/// The enum is serialized by name as an XML element.
	/// </summary>
	[XmlElement(Type=typeof(CControl.ViewMode))]
	public CControl.ViewMode ViewMode;
	[XmlElement(Type=typeof(CControl.LinesViewMode))]
	public CControl.LinesViewMode LinesViewMode;
	
	public LoggerPluginConfig()
	{
		ViewMode = CControl.ViewMode.Lines;
		LinesViewMode = CControl.LinesViewMode.MultiPage;
	}
	
	public static object ReadSettings()
	{
		object config = prtReadSettings("LoggerPluginConfig.xml", typeof(LoggerPluginConfig));
		
		// When reading fails, the defaults are Lines view and multi-page.
		return (config == null) ? new LoggerPluginConfig() : config;
	}
	
	public void WriteSettings()
	{
		prtWriteSettings("LoggerPluginConfig.xml", typeof(LoggerPluginConfig));
	}
}

internal static class Utils
{
	/// <summary>
	/// Matching ignores case and accepts both long and short forms, e.g. "Disable" gives "OFF".
	/// Anything else gives "???", and a null mode throws because ToLower is called on it.
	/// </summary>
	public static string CollapseLineRecordingMode(string mode)
	{
		string m = mode.ToLower();
		
		if (m == "continuous" || m == "cnt")
			return "CNT";
		else if (m == "vox")
			return "VOX";
		else if (m == "off" || m == "disable")
			return "OFF";
		else if (m == "loopstart" || m == "lps")
			return "LPS";
		else if (m == "external" || m == "ext")
			return "EXT";
		else if (m == "complex" || m == "cmp")
			return "CMP";
		else if (m == "not available" || m == "n/a")
			return "N/A";
		else
			return "???";
	}
	
	/// <summary>
	/// This is the inverse mapping, but "OFF" expands to "disable" rather than "off". A null input
	/// returns "" and an unknown code such as "???" returns null.
	/// </summary>
	public static string ExpandLineRecordingMode(string shortname)
	{
		if (shortname == null)
			return "";
		
		string m = shortname.ToUpper();
		
		if (m == "CNT")
			return "continuous";
		else if (m == "VOX")
			return "vox";
		else if (m == "OFF")
			return "disable";
		else if (m == "LPS")
			return "loopstart";
		else if (m == "EXT")
			return "external";
		else if (m == "CMP")
			return "complex";
		else if (m == "N/A")
			return "not available";
		else
			return null;
	}
}
}
