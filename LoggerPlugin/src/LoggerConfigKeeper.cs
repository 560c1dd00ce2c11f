using System;
using System.Diagnostics;
using System.IO;

using ConfigPluginTypes;
using LoggerPluginTypes;

namespace LoggerPlugin
{
/// <summary>
/// Holds the logger's interfaces and takes snapshots from them: counts, levels and versions from
/// ICommon and IReflectionControl, names, modes and trigger levels from ILoggerConfig.
/// </summary>
public class LoggerConfigKeeper
{
	public class LineInfo
	{
		public string name, recordingMode, localPath;
		public string[] allRecordingModes;
		public bool isVisible, isRecording, isTriggerLevelEnabled;
		public float triggerLevel;
		public double level;
	}
	
	public class ConfigSnapshot
	{
		public LineInfo[][] lines;
		public float minLevel, levelRange, greenLevel, yellowLevel;
		public string levelPrecision;
		
		/// <summary>
		/// True when the control must be rebuilt: other channels or lines, scale, or a line's
		/// name, mode, modes, trigger level or path. Levels and recording lamps are not significant.
		/// </summary>
		public bool IsSignificantlyChangedSince(ConfigSnapshot old) {
			if (old == null || old.lines.Length != lines.Length || old.minLevel != minLevel || old.levelRange != levelRange
				|| old.greenLevel != greenLevel || old.yellowLevel != yellowLevel || old.levelPrecision != levelPrecision)
				return true;
			for (int i=0; i<lines.Length; i++) {
				if (old.lines[i].Length != lines[i].Length)
					return true;
				for (int j=0; j<lines[i].Length; j++) {
					LineInfo a = lines[i][j], b = old.lines[i][j];
					if (a.name != b.name || a.recordingMode != b.recordingMode || a.triggerLevel != b.triggerLevel
						|| a.localPath != b.localPath || string.Join("|", a.allRecordingModes) != string.Join("|", b.allRecordingModes))
						return true;
				}
			}
			return false;
		}
	}
	
	public class StatusInfo
	{
		public string loggerModel, serviceVer, adapterVer, driverVer, firmwareVer, hardwareVer;
	}
	
	public void SetLoggerConfig(ILoggerConfig config) { loggerconfig = config; }
	public void SetLineReflection(IReflectionControl reflection) { this.reflection = reflection; }
	public void SetCommonConfig(ICommon common) { this.common = common; }
	
	/// <summary>
	/// Null until the logger and the configuration server both answer.
	/// </summary>
	public ConfigSnapshot ExtractConfig() {
		ILoggerConfig cfg = loggerconfig;
		IReflectionControl refl = reflection;
		ICommon com = common;
		if (cfg == null || refl == null || com == null)
			return null;
		
		try {
			ConfigSnapshot s = new ConfigSnapshot();
			s.lines = new LineInfo[com.pubGetChannelsNumber()][];
			int gnum = 0;
			for (int i=0; i<s.lines.Length; i++) {
				s.lines[i] = new LineInfo[com.pubGetLinesNumber(i)];
				for (int j=0; j<s.lines[i].Length; j++, gnum++) {
					string section = "Line" + (gnum+1).ToString("D2");
					LineInfo l = new LineInfo();
					l.name = cfg.GetParameterValue(section, "ChannelName");
					l.recordingMode = cfg.GetParameterValue(section, "Mode");
					l.triggerLevel = float.Parse(cfg.GetParameterValue(section, "VoxTriggerLevel"), System.Globalization.CultureInfo.InvariantCulture);
					// The menu holds the short codes that the mode handler expands again.
					l.allRecordingModes = Array.ConvertAll(cfg.GetParameter_InfoByName(section, "Mode").pubParameterPossibleValue.ToArray(),
						m => Utils.CollapseLineRecordingMode((string)m));
					l.isVisible = true;
					l.isTriggerLevelEnabled = l.recordingMode == "vox";
					// Each line records into its own LineNN folder under the channel's path.
					l.localPath = Path.Combine(refl.pubGetLocalPath(i), section);
					l.level = refl.pubGetdBmLevel(i, j);
					l.isRecording = refl.pubGetEnableRecord(i, j) != 0;
					s.lines[i][j] = l;
				}
			}
			s.minLevel = com.pubGetVuLevelMin();
			s.levelRange = com.pubGetVuLevelRange();
			s.greenLevel = com.pubGetGreenVuLevel();
			s.yellowLevel = com.pubGetYellowVuLevel();
			s.levelPrecision = com.pubGetVuLevelPrecision();
			return s;
		} catch (Exception exc) {
			Trace.WriteLine("Exception: " + exc.ToString());
			return null;
		}
	}
	
	/// <summary>
	/// Null until the logger answers.
	/// </summary>
	public StatusInfo ExtractStatus() {
		ICommon com = common;
		if (com == null)
			return null;
		
		try {
			StatusInfo si = new StatusInfo();
			si.loggerModel = com.pubGetLoggerModel();
			si.serviceVer = com.pubGetAppVersion();
			si.adapterVer = com.pubGetCmpVersion();
			si.driverVer = com.pubGetDrvVersion();
			si.firmwareVer = com.pubGetFrmVersion();
			si.hardwareVer = com.pubGetHrdVersion();
			return si;
		} catch (Exception exc) {
			Trace.WriteLine("Exception: " + exc.ToString());
			return null;
		}
	}
	
	/// <summary>
	/// Throws when the configuration server is missing or refuses the value.
	/// </summary>
	public void UpdateConfigParameter(string section, string parameter, string value) {
		if (!loggerconfig.SetParameterValue(section, parameter, value))
			throw new InvalidOperationException(section + "/" + parameter + "=" + value + " was refused");
	}
	
	ILoggerConfig loggerconfig = null;
	IReflectionControl reflection = null;
	ICommon common = null;
}
}
