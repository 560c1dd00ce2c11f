/*
 * Holds the whole file as a list of lines, re-read by every Begin call. The FileStream stays open
 * until the matching End call, so its FileShare mode keeps other holders out: shared while
 * reading, exclusive while writing. The Get, Set and Has calls work only on the lines in memory
 * and need a successful Begin first. EndWrite rewrites the file only if SetValue ran since
 * BeginWrite.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

namespace ConfigFile
{
	/// <summary>
	/// IIniFile over a file on disk; names compare case-insensitively and the file's other lines
	/// (comments, blank lines, order) are kept as they are.
	/// </summary>
	public class IniFile : IIniFile
	{
		private string prvFileName;
		private FileStream prvStream;
		/// <summary>
		/// The file's lines without terminators, in file order.
		/// </summary>
		private List<string> prvLines = new List<string>();
		private bool prvChanged;

		public IniFile(string parFileName)
		{
			prvFileName = parFileName;
		}

		public bool BeginRead(int parTimeout)
		{
			return prvOpen(FileAccess.Read, FileShare.Read, parTimeout);
		}

		public void EndRead()
		{
			prvClose();
		}

		public bool BeginWrite(int parTimeout)
		{
			// Reset here so EndWrite saves only the changes made during this hold.
			prvChanged = false;
			return prvOpen(FileAccess.ReadWrite, FileShare.None, parTimeout);
		}

		public void EndWrite()
		{
			try
			{
				if (prvChanged)
				{
					// The file is truncated and rewritten from the start, ending with a newline
					// after the last line, in the same encoding the reader uses.
					prvStream.SetLength(0);
					prvStream.Position = 0;
					byte[] text = Encoding.Default.GetBytes(string.Join(Environment.NewLine, prvLines.ToArray()) + Environment.NewLine);
					prvStream.Write(text, 0, text.Length);
				}
			}
			finally
			{
				// The stream closes, releasing the lock, even when writing fails.
				prvClose();
			}
		}

		public bool HasSection(string parSection)
		{
			return prvFindSection(parSection) != -1;
		}

		public string GetValue(string parSection, string parKey)
		{
			int line = prvFindKey(prvFindSection(parSection), parKey);
			// Returns the text after the first '=', trimmed. For example, " Lines = 4 " gives "4".
			return line < 0 ? null : prvLines[line].Substring(prvLines[line].IndexOf('=') + 1).Trim();
		}

		public void SetValue(string parSection, string parKey, string parValue)
		{
			int section = prvFindSection(parSection);
			int line = prvFindKey(section, parKey);
			if (line >= 0)
				prvLines[line] = parKey + "=" + parValue;
			else if (section >= 0)
			{
				// after the section's last key, ahead of the blank lines that part it from the next
				line = section + 1;
				// For example, with lines "[A]", "x=1", "", "[B]": line starts at 1, "x=1" moves
				// it to 2, the blank line is skipped and "[B]" stops the loop, so the new key goes
				// in at 2.
				for (int i = line; i < prvLines.Count && !prvLines[i].TrimStart().StartsWith("["); i++)
					if (prvLines[i].Trim().Length > 0)
						line = i + 1;
				prvLines.Insert(line, parKey + "=" + parValue);
			}
			else
			{
				// A missing section is appended at the end of the file.
				prvLines.Add("[" + parSection + "]");
				prvLines.Add(parKey + "=" + parValue);
			}
			prvChanged = true;
		}

		/// <summary>
		/// Opens and reads the file, retrying while another holder keeps it; false once the timeout
		/// (milliseconds) has passed.
		/// </summary>
		private bool prvOpen(FileAccess parAccess, FileShare parShare, int parTimeout)
		{
			DateTime deadline = DateTime.Now.AddMilliseconds(parTimeout);
			while (true)
			{
				try
				{
					// A missing file raises FileNotFoundException, an IOException, so it is
					// retried like a locked file until the deadline and then gives false.
					prvStream = new FileStream(prvFileName, FileMode.Open, parAccess, parShare);
					break;
				}
				catch (IOException)
				{
					if (DateTime.Now >= deadline)
						return false;
					Thread.Sleep(50);
				}
			}
			prvLines.Clear();
			// The reader is left undisposed because disposing it would close prvStream, which must
			// stay open to keep the lock and for EndWrite.
			StreamReader reader = new StreamReader(prvStream, Encoding.Default);
			for (string line = reader.ReadLine(); line != null; line = reader.ReadLine())
				prvLines.Add(line);
			return true;
		}

		private void prvClose()
		{
			if (prvStream != null)
				prvStream.Close();
			prvStream = null;
		}

		private int prvFindSection(string parSection)
		{
			for (int i = 0; i < prvLines.Count; i++)
				if (string.Compare(prvLines[i].Trim(), "[" + parSection + "]", true) == 0)
					return i;
			return -1;
		}

		private int prvFindKey(int parSection, string parKey)
		{
			if (parSection < 0)
				return -1;
			for (int i = parSection + 1; i < prvLines.Count && !prvLines[i].TrimStart().StartsWith("["); i++)
			{
				int equals = prvLines[i].IndexOf('=');
				// equals > 0 skips lines with no '=' and lines that start with '='. The search
				// ends at the next line starting with '['.
				if (equals > 0 && string.Compare(prvLines[i].Substring(0, equals).Trim(), parKey, true) == 0)
					return i;
			}
			return -1;
		}
	}
}
