// Stand-in for the client of the Windows service control manager (System.ServiceProcess's
// ServiceController), which Mono does not implement off Windows. There is no service control
// manager here, so no service is installed or running: every service reports itself stopped, and
// stopping it fails as stopping a stopped service does.
namespace System.ServiceProcess
{
	public enum ServiceControllerStatus { Stopped = 1, StartPending = 2, StopPending = 3, Running = 4, ContinuePending = 5, PausePending = 6, Paused = 7 }

	public class ServiceController
	{
		string prvName;

		public ServiceController(string name) { prvName = name; }

		public ServiceControllerStatus Status { get { return ServiceControllerStatus.Stopped; } }

		public void Stop() { throw new InvalidOperationException("Cannot stop " + prvName + " service on computer '.'."); }

		public void WaitForStatus(ServiceControllerStatus desiredStatus)
		{
			while (Status != desiredStatus)
				Threading.Thread.Sleep(250);
		}
	}
}
