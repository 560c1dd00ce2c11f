/*
 * Runs a Windows service around a remote purge server, or installs or uninstalls itself when given
 * a command-line switch. Main picks the mode from the first argument. With no argument, the
 * constructor sets up the working directory and remoting, then takes the shared purge server, and
 * OnStart and OnStop forward to it. SelfInstaller passes this executable's path to the framework
 * installer, which registers ProjectInstaller.
 */
using System;
using System.ServiceProcess;
using PurgePluginConnection;
using System.Diagnostics;
using System.Configuration.Install;
using System.ComponentModel;                  // for RunInstaller
using System.Reflection;                      // for Assembly 
using CSharpUtils;                            // for CommonServerInit

namespace TorraNix
{
	public class TorraNix:ServiceBase
	{
		private RemotePurgeServer purge;

		delegate void Step();
		static void Log(string s)
		{
			Trace.WriteLine("TorraNix: "+s);
		}

		/// <summary>
		/// Traces "trying", runs the step, then traces "done"; on an exception it traces the
		/// failure and rethrows, so callers still see the error.
		/// </summary>
		static void Do(string description, Step step)
		{
			try
			{
				Log(description+": trying...");
				step();
				Log(description+": done");				
			}
			catch(Exception e)
			{
				Log(description+": failure: "+e.ToString());
				throw e;
			}
		}
		
		public TorraNix()
		{
			// Automatic event-log entries are off; progress goes through Trace via Log instead.
			AutoLog = false;
			CanPauseAndContinue = false;
			// Kept equal to the name ProjectInstaller registers.
			ServiceName = "TorraNix";
			CommonServerInitialization.ConfigureWorkingDirectoryAndRemoting();			
			// Runs only after remoting has been configured on the line above.
			Do("new RemotePurgeServer", delegate	{
					purge = RemotePurgeServer.Instance;
				});
		}

		private static void Main()
		{
			Log("service initialization");
			// Any argument at all means the service is not run. The first argument is lower-cased,
			// so "/INSTALL" matches, while an unknown one such as "-debug" hits neither branch and
			// Main just returns.
			if( System.Environment.GetCommandLineArgs().Length > 1 )
			{
				if( System.Environment.GetCommandLineArgs()[1].ToLower() == "-install" 
					|| System.Environment.GetCommandLineArgs()[1].ToLower() == "/install" )
				{
					Log("Installing the service");
					// The returned success flag is ignored; a failed install or uninstall traces
					// its exception.
					SelfInstaller.InstallMe();
				}
				else if( System.Environment.GetCommandLineArgs()[1].ToLower() == "-uninstall" 
					|| System.Environment.GetCommandLineArgs()[1].ToLower() == "/uninstall" )
				{
					Log("Uninstalling the service");
					SelfInstaller.UninstallMe();
				}
			}
			else
			{
				TorraNix service = new TorraNix();
				Run(service);
			}
		}

		protected override void OnStart(string[] args)
		{
			// An exception from pubStart is traced by Do and then escapes to ServiceBase.
			Do("Start", delegate{
					purge.pubStart();
				});
		}

		protected override void OnStop()
		{
			Do("Stop", delegate{
					purge.pubStop();
				});
		}
	}

	public static class SelfInstaller
	{
		/// <summary>
		/// Path of this executable, read once when the class is first used.
		/// </summary>
		private static readonly string _exePath = Assembly.GetExecutingAssembly().Location;

		public static bool InstallMe()
		{
			// Any installer exception is traced and reported as false.
			try
			{
				ManagedInstallerClass.InstallHelper( new string[] { _exePath } );
			}
			catch(Exception e)
			{
				Trace.WriteLine("TorraNix: install failure: "+e.ToString());
				return false;
			}
			return true;
		}

		public static bool UninstallMe()
		{
			try
			{
				// The /u switch makes the same helper uninstall instead of install.
				ManagedInstallerClass.InstallHelper( new string[] { "/u", _exePath } );
			}
			catch(Exception e)
			{
				Trace.WriteLine("TorraNix: uninstall failure: "+e.ToString());
				return false;
			}
			return true;
		}
	}

	/// <summary>
	/// The attribute lets the framework installer find this class in the assembly that
	/// SelfInstaller passes in.
	/// </summary>
	[RunInstaller(true)]
		public class ProjectInstaller : System.Configuration.Install.Installer
	{
		private System.ServiceProcess.ServiceInstaller serviceInstaller;
		private System.ServiceProcess.ServiceProcessInstaller serviceProcessInstaller;

		public ProjectInstaller()
		{
			serviceProcessInstaller = new ServiceProcessInstaller();
			// LocalSystem needs no credentials, so the username and password stay null.
			serviceProcessInstaller.Account = ServiceAccount.LocalSystem;
			serviceProcessInstaller.Password = null;
			serviceProcessInstaller.Username = null;

			serviceInstaller = new ServiceInstaller();
			serviceInstaller.ServiceName = "TorraNix";              
			serviceInstaller.DisplayName = "TorraNix Service";    
			serviceInstaller.Description = "WELLAVEX Audio Logger purging service.";
			serviceInstaller.StartType = ServiceStartMode.Automatic;
			Installers.AddRange(new Installer[] { serviceProcessInstaller, serviceInstaller});
		}
		
		protected override void Dispose(bool disposing)
		{
			base.Dispose (disposing);
		}

	}
}
