// Part of the recorder and purge engine stand-ins (stubs/LoggerServer, stubs/PurgeServer): reads
// Logger.ini as the real engines do, [section] / key=value, names compared without case.
using System;
using System.Collections.Generic;
using System.IO;

static class LoggerIni
{
	public static Dictionary<string, Dictionary<string, string>> Read(string file)
	{
		var ini = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
		Dictionary<string, string> section = null;
		foreach (string raw in File.ReadAllLines(file))
		{
			string text = raw.Trim();
			int eq = text.IndexOf('=');
			if (text.StartsWith("[") && text.EndsWith("]"))
				ini[text.Substring(1, text.Length - 2)] = section = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			else if (section != null && eq > 0)
				section[text.Substring(0, eq).Trim()] = text.Substring(eq + 1).Trim();
		}
		return ini;
	}
}
