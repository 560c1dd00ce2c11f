using System;
using System.IO;
using System.Xml.Serialization;

namespace CSharpUtils {
	public class ObjectToFromFileSerializer
	{
		public ObjectToFromFileSerializer() {}
		
		/// <summary>
		/// Returns null when the file cannot be opened or its contents do not deserialize as
		/// prtType; the stream is closed on both paths.
		/// </summary>
		protected static Object prtReadSettings (String prtFileName, Type prtType) {
			FileStream fs;
			try {
				fs = new FileStream (prtFileName, FileMode.Open);
			} catch {
				return null;
			}
			XmlSerializer s;
			Object result;
			try {
				s = new XmlSerializer (prtType);
				result = s.Deserialize (fs);
			} catch {
				fs.Close ();
				return null;
			}
			fs.Close ();
			
			return result;
		}
		
		protected void prtWriteSettings (String prtFileName, Type prtType) {
			using (TextWriter tw = new StreamWriter (prtFileName)) {
			XmlSerializer s = new XmlSerializer (prtType);
			// Serializes this instance, so prtType must be this object's type or a base
			// XmlSerializer accepts for it.
			s.Serialize (tw, this);
			}
		}
	}
	
}
