namespace ConfigFile
{
	/// <summary>
	/// An ini file of [section] and key=value lines. BeginRead/BeginWrite re-read the file and hold
	/// it (shared or exclusive) until EndRead/EndWrite; EndWrite saves what SetValue changed.
	/// </summary>
	public interface IIniFile
	{
		bool BeginRead(int parTimeout);
		void EndRead();
		bool BeginWrite(int parTimeout);
		void EndWrite();
		bool HasSection(string parSection);
		/// <summary>null when the section or key is absent.</summary>
		string GetValue(string parSection, string parKey);
		void SetValue(string parSection, string parKey, string parValue);
	}
}
