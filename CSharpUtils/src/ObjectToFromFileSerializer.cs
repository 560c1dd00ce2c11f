using System;
using System.IO;
using System.Xml.Serialization;

namespace CSharpUtils {
	public class ObjectToFromFileSerializer
	{
		public ObjectToFromFileSerializer() {}
		
		/// <summary>
		/// Returns null when the file cannot be opened or its contents do not deserialize as
		/// parType; the stream is closed on both paths.
		/// </summary>
		protected static Object prtReadSettings (String parFileName, Type parType) {
			FileStream fs;
			try {
				fs = new FileStream (parFileName, FileMode.Open);
			} catch {
				return null;
			}
			XmlSerializer s;
			Object result;
			try {
				s = new XmlSerializer (parType);
				result = s.Deserialize (fs);
			} catch {
				fs.Close ();
				return null;
			}
			fs.Close ();
			
			return result;
		}
		
		protected void prtWriteSettings (String parFileName, Type parType) {
			using (TextWriter tw = new StreamWriter (parFileName)) {
			XmlSerializer s = new XmlSerializer (parType);
			// Serializes this instance, so parType must be this object's type or a base
			// XmlSerializer accepts for it.
			s.Serialize (tw, this);
			}
		}
	}
	
}
