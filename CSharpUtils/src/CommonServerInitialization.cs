/*
 * Sets the current directory to the entry assembly's folder and loads remoting settings from the
 * executable's .config file, retrying on failure.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Runtime.Remoting;
using System.Diagnostics;

namespace CSharpUtils {
	
	public class CommonServerInitialization
	{
		public static void ConfigureWorkingDirectoryAndRemoting () {
			// allow configuration to be read, while running in local directory
			String exeName = Assembly.GetEntryAssembly ().Location;
			Directory.SetCurrentDirectory (Path.GetDirectoryName (exeName));
			for (int i = 0; i < 10; i++)
				try {
					RemotingConfiguration.Configure (exeName + ".config");
					break;
				} catch (SystemException ex) {
					Trace.WriteLine (exeName + ".config: " + ex);
					// Waits grow by a second per failure (0, 1, 2 … 9 s); after ten failures the
					// method returns without remoting configured.
					Thread.Sleep (i * 1000);
				}
		}
	}
	
}
