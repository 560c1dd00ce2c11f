using System.ServiceProcess;
using CSharpUtils;
using EventPluginConnection;

namespace WellavexEventWinService
{
	/// <summary>
	/// The event log service: publishes LoggerEventLog as its .config says and watches the log
	/// through the EventServerHandler.
	/// </summary>
	public class WellavexEventWinService : ServiceBase
	{
		public WellavexEventWinService()
		{
			ServiceName = "WellavexEventWinService";
		}

		private static void Main()
		{
			Run(new WellavexEventWinService());
		}

		protected override void OnStart(string[] args)
		{
			CommonServerInitialization.ConfigureWorkingDirectoryAndRemoting();
			new EventServerHandler();
		}
	}
}
