// Stand-in for the purge engine (PurgeServer.IPurgeInstance) that TorraNix hosts through
// RemotePurgeServer. It reads Logger.ini of the current directory at every call: [system]
// RecordsFolder (relative to the current directory) is the one drive (storage channel 0), the
// [DeviceNN] Lines give the lines, numbered from 0 over all devices, whose recordings are the files
// in <RecordsFolder>/LineNN/. Figures are in megabytes, from the files and the real drive. Line
// allocation: PurgeMode=full shares MaxMegabytes (at most Usage percent of the drive) equally among
// the lines; PurgeMode=simple (which hides those keys in the console) lets every line take all the
// drive but MinFreeMegabytes. While started, each second it deletes the oldest recordings of a line
// past its allocation, then the oldest of all while the drive is past its allocation or under
// MinFreeMegabytes free, and raises the events for what changed or was purged.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

namespace PurgeServer
{
	public delegate void PurgeEventHandler(int parPurge);
	public delegate void PurgeLineEventHandler(int parChannelNumber, int parLineNumber, int parUsedDiskSpace);
	public delegate void PurgeDriveEventHandler(string parDrive, int parChannelNumber, int parUsedDiskSpace, int parFreeDiskSpace);
	public delegate void PurgeNumberEventHandler(int parNumber);

	public interface IPurgeInstance
	{
		event PurgeEventHandler       Purge;
		event PurgeLineEventHandler   PurgeLine;
		event PurgeDriveEventHandler  PurgeDrive;
		event PurgeNumberEventHandler PurgeDrivesNumber;
		event PurgeNumberEventHandler PurgeLinesNumber;
		int    GetPurgeLinesNumber();
		int    GetPurgeDrivesNumber();
		string GetPurgeDriveName(int DriveNumber);
		int    GetPurgeDriveUsedSpace(int DriveNumber);
		int    GetPurgeDriveFreeSpace(int DriveNumber);
		int    GetPurgeDriveSize(int DriveNumber);
		int    GetLineUsedSpace(int ChannelNumber, int LineNumber);
		string GetLineStoragePathSettingName(int ChannelNumber, int LineNumber);
		int    GetLineAllocSpace(int ChannelNumber, int LineNumber);
		string GetStoragePath(int DriveNumber);
		string GetStoragePathSettingName(int DriveNumber);
		int    GetAllocSpace(int DriveNumber);
		int    GetMinDriveFreeSpace(int DriveNumber);
		void   Start();
		void   Stop();
	}

	public class PurgeInstance : IPurgeInstance
	{
		const long MB = 1024 * 1024;
		public event PurgeEventHandler       Purge;
		public event PurgeLineEventHandler   PurgeLine;
		public event PurgeDriveEventHandler  PurgeDrive;
		public event PurgeNumberEventHandler PurgeDrivesNumber;
		public event PurgeNumberEventHandler PurgeLinesNumber;
		Timer prvTimer;
		Dictionary<string, int> prvReported = new Dictionary<string, int>();

		public int    GetPurgeLinesNumber()                { return LinesNumber(ReadIni()); }
		public int    GetPurgeDrivesNumber()               { return Folders(ReadIni()).Length; }
		public string GetPurgeDriveName(int DriveNumber)   { return Drive(Folders(ReadIni())[DriveNumber]).Name; }
		public int    GetPurgeDriveUsedSpace(int DriveNumber) { return ToMB(Used(Folders(ReadIni())[DriveNumber])); }
		public int    GetPurgeDriveFreeSpace(int DriveNumber) { return ToMB(Drive(Folders(ReadIni())[DriveNumber]).AvailableFreeSpace); }
		public int    GetPurgeDriveSize(int DriveNumber)   { return ToMB(Drive(Folders(ReadIni())[DriveNumber]).TotalSize); }
		public int    GetLineUsedSpace(int ChannelNumber, int LineNumber) { return ToMB(Used(LineFolder(Folders(ReadIni())[ChannelNumber], LineNumber))); }
		public string GetLineStoragePathSettingName(int ChannelNumber, int LineNumber) { return LineSection(LineNumber); }
		public int    GetLineAllocSpace(int ChannelNumber, int LineNumber) { var ini = ReadIni(); return ToMB(LineAlloc(ini, Folders(ini)[ChannelNumber])); }
		public string GetStoragePath(int DriveNumber)      { return Folders(ReadIni())[DriveNumber]; }
		public string GetStoragePathSettingName(int DriveNumber) { return "RecordsFolder"; }
		public int    GetAllocSpace(int DriveNumber)       { var ini = ReadIni(); return ToMB(DriveAlloc(ini, Folders(ini)[DriveNumber])); }
		public int    GetMinDriveFreeSpace(int DriveNumber) { return (int)Key(ReadIni(), "MinFreeMegabytes"); }

		public void Start()
		{
			lock (this)
			{
				ReadIni();
				prvReported.Clear();
				prvTimer = new Timer(Scan, null, 0, 1000);
			}
		}

		public void Stop()
		{
			lock (this)
			{
				if (prvTimer != null) prvTimer.Dispose();
				prvTimer = null;
			}
		}

		void Scan(object state)
		{
			lock (this)
			{
				if (prvTimer == null) return;
				// A pass that fails (a Logger.ini half written by its editor) is skipped; the next one retries.
				try
				{
					var ini = ReadIni();
					string[] folders = Folders(ini);
					int lines = LinesNumber(ini);
					if (Changed("drives", folders.Length)) PurgeDrivesNumber?.Invoke(folders.Length);
					if (Changed("lines", lines)) PurgeLinesNumber?.Invoke(lines);
					for (int d = 0; d < folders.Length; d++)
					{
						DriveInfo drive = Drive(folders[d]);
						List<FileInfo>[] files = Enumerable.Range(0, lines).Select(l => Files(LineFolder(folders[d], l))).ToArray();
						List<FileInfo> victims = new List<FileInfo>();
						if (Full(ini))
						{
							long lineAlloc = LineAlloc(ini, folders[d]);
							foreach (List<FileInfo> line in files)
								for (long used = line.Sum(f => f.Length); used > lineAlloc; used -= line[0].Length, line.RemoveAt(0))
									victims.Add(line[0]);
						}
						long freed = victims.Sum(f => f.Length);
						long excess = Math.Max(Used(folders[d]) - DriveAlloc(ini, folders[d]), Key(ini, "MinFreeMegabytes") * MB - drive.AvailableFreeSpace);
						foreach (FileInfo f in files.SelectMany(f => f).OrderBy(f => f.LastWriteTimeUtc).ThenBy(f => f.FullName))
						{
							if (freed >= excess) break;
							victims.Add(f);
							freed += f.Length;
						}
						if (victims.Count > 0)
						{
							Purge?.Invoke(1);
							foreach (FileInfo f in victims) f.Delete();
							Purge?.Invoke(0);
						}
						for (int l = 0; l < lines; l++)
						{
							string folder = LineFolder(folders[d], l) + Path.DirectorySeparatorChar;
							int used = ToMB(Used(folder));
							if (Changed(d + "/" + l, used) | victims.Any(f => f.FullName.StartsWith(folder))) PurgeLine?.Invoke(d, l, used);
						}
						int driveUsed = ToMB(Used(folders[d])), driveFree = ToMB(drive.AvailableFreeSpace);
						if (Changed(d + " used", driveUsed) | Changed(d + " free", driveFree)) PurgeDrive?.Invoke(drive.Name, d, driveUsed, driveFree);
					}
				}
				catch (Exception e)
				{
					Trace.WriteLine("PurgeServer: pass skipped: " + e.Message);
				}
			}
		}

		bool Changed(string key, int value)
		{
			int old;
			bool changed = !prvReported.TryGetValue(key, out old) || old != value;
			prvReported[key] = value;
			return changed;
		}

		static Dictionary<string, Dictionary<string, string>> ReadIni() { return LoggerIni.Read("Logger.ini"); }

		static long Key(Dictionary<string, Dictionary<string, string>> ini, string name) { return long.Parse(ini["system"][name]); }
		static bool Full(Dictionary<string, Dictionary<string, string>> ini) { return ini["system"]["PurgeMode"].ToLower() == "full"; }
		static string[] Folders(Dictionary<string, Dictionary<string, string>> ini) { return new string[] { Path.GetFullPath(ini["system"]["RecordsFolder"]) }; }

		static int LinesNumber(Dictionary<string, Dictionary<string, string>> ini)
		{
			int lines = 0;
			for (int d = 1; ini.ContainsKey("Device" + d.ToString("00")); d++)
				lines += int.Parse(ini["Device" + d.ToString("00")]["Lines"]);
			return lines;
		}

		/// <summary>In bytes: full, MaxMegabytes but at most Usage percent of the drive; simple, all but MinFreeMegabytes.</summary>
		static long DriveAlloc(Dictionary<string, Dictionary<string, string>> ini, string folder)
		{
			DriveInfo drive = Drive(folder);
			if (Full(ini)) return Math.Min(Key(ini, "MaxMegabytes") * MB, drive.TotalSize / 100 * Key(ini, "Usage"));
			return Used(folder) + drive.AvailableFreeSpace - Key(ini, "MinFreeMegabytes") * MB;
		}

		/// <summary>In bytes: full, the drive's allocation shared equally among the lines; simple, all of it.</summary>
		static long LineAlloc(Dictionary<string, Dictionary<string, string>> ini, string folder)
		{
			return Full(ini) ? DriveAlloc(ini, folder) / LinesNumber(ini) : DriveAlloc(ini, folder);
		}

		static string LineSection(int line) { return "Line" + (line + 1).ToString("00"); }
		static string LineFolder(string folder, int line) { return Path.Combine(folder, LineSection(line)); }
		static int ToMB(long bytes) { return (int)(bytes / MB); }
		static long Used(string folder) { return Files(folder).Sum(f => f.Length); }

		/// <summary>The recordings under folder, oldest first.</summary>
		static List<FileInfo> Files(string folder)
		{
			if (!Directory.Exists(folder)) return new List<FileInfo>();
			return new DirectoryInfo(folder).GetFiles("*", SearchOption.AllDirectories).OrderBy(f => f.LastWriteTimeUtc).ThenBy(f => f.FullName).ToList();
		}

		/// <summary>The mounted drive holding folder: the longest drive name it starts with.</summary>
		static DriveInfo Drive(string folder)
		{
			return DriveInfo.GetDrives().Where(d => folder.StartsWith(d.Name)).OrderBy(d => d.Name.Length).Last();
		}
	}
}
