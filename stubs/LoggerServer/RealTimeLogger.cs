// Stand-in for the recorder engine and its cards (LoggerServer.IRealTimeLogger), which the logger
// service drives through LoggerServerHandler. Its devices and lines are those of Logger.ini in the
// current directory (bin/ for the services), read on Start and read again when the file changes,
// raising the name, mode and trigger level events for the lines that changed. While started, each
// line gets a simulated dBm level inside the VU scale, raised as a level event four times a second.
// There is no card: the model is Device01's Type, the versions are this assembly's (the service's
// for the application), a device is in state 10 (running) while started and 0 (stopped) otherwise.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;

[assembly: AssemblyVersion("1.0.0.0")]

namespace LoggerServer
{
	public interface IRealTimeLogger
	{
		event Action<int, int, int, double, int> Level;
		event Action<int, int, string> LineName;
		event Action<int, int, string> VoxMode;
		event Action<int, int, int> TrigerLevel;
		void Start();
		void Stop();
		int GetChannelsNumber();
		int GetDevicesNumber();
		int GetLinesNumber(int channel);
		int GetWholeLinesNumber();
		int GetLevel(int channel, int line);
		double GetdBmLevel(int channel, int line);
		int GetTrigerLevel(int channel, int line);
		string GetVoxMode(int channel, int line);
		int GetEnableRecord(int channel, int line);
		string GetLineName(int channel, int line);
		string GetChannelInfo(int channel);
		double GetAllocatedSpace(int channel);
		sbyte GetDriveLetter(int channel);
		string GetLocalPath(int channel);
		int GetPurgeDrivesNumber();
		string GetPurgeDriveName(int drive);
		int GetPurgeDriveUsedSpace(int drive);
		int GetPurgeDriveFreeSpace(int drive);
		int GetLineUsedSpace(int channel, int line);
		float GetVuLevelMin();
		float GetVuLevelRange();
		float GetGreenVuLevel();
		float GetYellowVuLevel();
		string GetVuLevelPrecision();
		string GetAppVersion();
		string GetCmpVersion();
		string GetDrvVersion();
		string GetFrmVersion();
		string GetHrdVersion();
		string GetLoggerModel();
		int GetLoggerState(int channel);
	}

	public class RealTimeLogger : IRealTimeLogger
	{
		class Line { public string Name, Mode; public int Trigger; public double DBm; }

		const float VuMin = -30f, VuRange = 34f;
		public event Action<int, int, int, double, int> Level;
		public event Action<int, int, string> LineName;
		public event Action<int, int, string> VoxMode;
		public event Action<int, int, int> TrigerLevel;

		string prvFile;
		DateTime prvFileTime;
		Dictionary<string, Dictionary<string, string>> prvIni = new Dictionary<string, Dictionary<string, string>>();
		Line[][] prvDevices = new Line[0][];
		Timer prvTimer;
		Random prvRandom = new Random();

		public void Start()
		{
			lock (this)
			{
				prvFile = Path.GetFullPath("Logger.ini");
				Load();
				if (prvTimer == null)
					prvTimer = new Timer(Tick, null, 0, 250);
			}
		}

		public void Stop()
		{
			lock (this)
			{
				if (prvTimer != null)
					prvTimer.Dispose();
				prvTimer = null;
			}
		}

		/// <summary>Reads the file; lines that keep their place raise events for what changed.</summary>
		void Load()
		{
			DateTime time = File.GetLastWriteTimeUtc(prvFile);
			var ini = LoggerIni.Read(prvFile);
			var devices = new List<Line[]>();
			for (int d = 1, n = 0; ini.ContainsKey("Device" + d.ToString("D2")); d++)
			{
				Line[] lines = new Line[int.Parse(ini["Device" + d.ToString("D2")]["Lines"])];
				for (int l = 0; l < lines.Length; l++)
				{
					var s = ini["Line" + (++n).ToString("D2")];
					lines[l] = new Line { Name = s["ChannelName"], Mode = s["Mode"], Trigger = int.Parse(s["VoxTriggerLevel"]), DBm = VuMin };
				}
				devices.Add(lines);
			}
			Line[][] old = prvDevices;
			prvIni = ini;
			prvDevices = devices.ToArray();
			prvFileTime = time;
			for (int d = 0; d < old.Length && d < prvDevices.Length; d++)
				for (int l = 0; l < old[d].Length && l < prvDevices[d].Length; l++)
				{
					Line was = old[d][l], now = prvDevices[d][l];
					now.DBm = was.DBm;
					if (was.Name != now.Name && LineName != null) LineName(d, l, now.Name);
					if (was.Mode != now.Mode && VoxMode != null) VoxMode(d, l, now.Mode);
					if (was.Trigger != now.Trigger && TrigerLevel != null) TrigerLevel(d, l, now.Trigger);
				}
		}

		void Tick(object state)
		{
			lock (this)
			{
				if (prvTimer == null)
					return;
				try
				{
					if (File.GetLastWriteTimeUtc(prvFile) != prvFileTime)
						Load();
					for (int d = 0; d < prvDevices.Length; d++)
						for (int l = 0; l < prvDevices[d].Length; l++)
						{
							Line line = prvDevices[d][l];
							line.DBm = Math.Max(VuMin, Math.Min(VuMin + VuRange, line.DBm + prvRandom.NextDouble() * 8 - 4));
							if (Level != null)
								Level(d, l, GetLevel(d, l), line.DBm, GetEnableRecord(d, l));
						}
				}
				catch (Exception e)
				{
					Trace.WriteLine("LoggerServer: " + e);
				}
			}
		}

		int Number(int channel, int line)
		{
			for (int d = 0; d < channel; d++)
				line += prvDevices[d].Length;
			return line + 1;
		}

		string RecordsPath() { return Path.GetFullPath(prvIni["system"]["RecordsFolder"]); }
		static int Megabytes(long bytes) { return (int)(bytes / (1024 * 1024)); }
		string Version(Assembly a) { return a.GetName().Version.ToString(); }

		public int GetChannelsNumber() { return prvDevices.Length; }
		public int GetDevicesNumber() { return prvDevices.Length; }
		public int GetLinesNumber(int channel) { return prvDevices[channel].Length; }
		public int GetWholeLinesNumber() { return Number(prvDevices.Length, 0) - 1; }
		/// <summary>The level as a percentage of the VU scale.</summary>
		public int GetLevel(int channel, int line) { return (int)((prvDevices[channel][line].DBm - VuMin) * 100 / VuRange); }
		public double GetdBmLevel(int channel, int line) { return prvDevices[channel][line].DBm; }
		public int GetTrigerLevel(int channel, int line) { return prvDevices[channel][line].Trigger; }
		public string GetVoxMode(int channel, int line) { return prvDevices[channel][line].Mode; }
		public string GetLineName(int channel, int line) { return prvDevices[channel][line].Name; }

		/// <summary>Recording while started: continuous lines always, vox lines at or above their trigger level.</summary>
		public int GetEnableRecord(int channel, int line)
		{
			Line l = prvDevices[channel][line];
			bool on = prvTimer != null && (l.Mode == "continuous" || (l.Mode == "vox" && l.DBm >= l.Trigger));
			return on ? 1 : 0;
		}

		public string GetChannelInfo(int channel)
		{
			return prvIni["Device" + (channel + 1).ToString("D2")]["Type"] + " " + GetHrdVersion() + "," + GetDrvVersion();
		}
		public double GetAllocatedSpace(int channel) { return double.Parse(prvIni["system"]["MaxMegabytes"]); }
		public sbyte GetDriveLetter(int channel) { return (sbyte)RecordsPath()[0]; }
		public string GetLocalPath(int channel) { return RecordsPath(); }

		public int GetPurgeDrivesNumber() { return 1; }
		public string GetPurgeDriveName(int drive) { return Path.GetPathRoot(RecordsPath()); }
		public int GetPurgeDriveUsedSpace(int drive) { DriveInfo i = new DriveInfo(GetPurgeDriveName(drive)); return Megabytes(i.TotalSize - i.TotalFreeSpace); }
		public int GetPurgeDriveFreeSpace(int drive) { return Megabytes(new DriveInfo(GetPurgeDriveName(drive)).AvailableFreeSpace); }
		public int GetLineUsedSpace(int channel, int line)
		{
			DirectoryInfo dir = new DirectoryInfo(Path.Combine(RecordsPath(), "Line" + Number(channel, line).ToString("D2")));
			long bytes = 0;
			if (dir.Exists)
				foreach (FileInfo f in dir.GetFiles("*", SearchOption.AllDirectories))
					bytes += f.Length;
			return Megabytes(bytes);
		}

		public float GetVuLevelMin() { return VuMin; }
		public float GetVuLevelRange() { return VuRange; }
		public float GetGreenVuLevel() { return 0.3f; }
		public float GetYellowVuLevel() { return 0.7f; }
		public string GetVuLevelPrecision() { return "f1"; }
		public string GetAppVersion() { return Version(Assembly.GetEntryAssembly() ?? GetType().Assembly); }
		public string GetCmpVersion() { return Version(GetType().Assembly); }
		public string GetDrvVersion() { return Version(GetType().Assembly); }
		public string GetFrmVersion() { return Version(GetType().Assembly); }
		public string GetHrdVersion() { return Version(GetType().Assembly); }
		public string GetLoggerModel() { return prvIni["Device01"]["Type"]; }
		public int GetLoggerState(int channel) { return prvTimer != null ? 10 : 0; }
	}
}
