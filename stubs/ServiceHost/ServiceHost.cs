// Stand-in for the Windows service control manager: runs one service exe as the SCM would, here
// under Mono. The exe is named by the environment variable SERVICEHOST_EXE (an argument of ours
// would reach the service's Main). It runs in a new AppDomain whose base is the exe's folder and
// whose configuration is <exe>.config; ServiceBase.Run there starts the service with OnStart, waits
// for Enter or Ctrl+C, then stops it with OnStop, logging both as ServiceBase does when AutoLog is
// set. Run in the background (stdin at its end), it runs until it is killed.
using System;
using System.IO;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;

namespace ServiceHost
{
	public class ServiceHost : MarshalByRefObject
	{
		static ManualResetEvent prvStopRequested = new ManualResetEvent(false);

		static int Main()
		{
			string exe = Environment.GetEnvironmentVariable("SERVICEHOST_EXE");
			if (String.IsNullOrEmpty(exe))
			{
				Console.Error.WriteLine("Set SERVICEHOST_EXE to the service exe to run.");
				return 2;
			}
			exe = Path.GetFullPath(exe);
			AppDomainSetup setup = new AppDomainSetup();
			setup.ApplicationBase = Path.GetDirectoryName(exe);
			setup.ConfigurationFile = exe + ".config";
			AppDomain domain = AppDomain.CreateDomain(Path.GetFileNameWithoutExtension(exe), null, setup);
			domain.Load(typeof(ServiceHost).Assembly.GetName());
			domain.DoCallBack(HookRunService);
			Console.CancelKeyPress += delegate(object sender, ConsoleCancelEventArgs e) { e.Cancel = true; domain.DoCallBack(RequestStop); };
			return domain.ExecuteAssembly(exe);
		}

		/// <summary>
		/// Runs in the service's domain: ServiceBase.Run calls RunService when it is set.
		/// </summary>
		static void HookRunService()
		{
			FieldInfo runService = typeof(ServiceBase).GetField("RunService", BindingFlags.Static | BindingFlags.NonPublic);
			runService.SetValue(null, Delegate.CreateDelegate(runService.FieldType, typeof(ServiceHost).GetMethod("Run", BindingFlags.Static | BindingFlags.NonPublic)));
		}

		static void RequestStop()
		{
			prvStopRequested.Set();
		}

		static void Run(ServiceBase[] services)
		{
			Thread enter = new Thread(delegate() { if (Console.ReadLine() != null) RequestStop(); });
			enter.IsBackground = true;
			enter.Start();
			MethodInfo onStart = typeof(ServiceBase).GetMethod("OnStart", BindingFlags.Instance | BindingFlags.NonPublic);
			MethodInfo onStop = typeof(ServiceBase).GetMethod("OnStop", BindingFlags.Instance | BindingFlags.NonPublic);
			foreach (ServiceBase service in services)
			{
				onStart.Invoke(service, new object[] { new string[0] });
				if (service.AutoLog)
					service.EventLog.WriteEntry("Service started successfully.");
				Console.WriteLine(service.ServiceName + " started; Enter or Ctrl+C stops it.");
			}
			prvStopRequested.WaitOne();
			foreach (ServiceBase service in services)
			{
				onStop.Invoke(service, null);
				if (service.AutoLog)
					service.EventLog.WriteEntry("Service stopped successfully.");
				Console.WriteLine(service.ServiceName + " stopped.");
			}
		}
	}
}
