/*
 * Declares, as signatures only, what a connection exposes: attaching to and detaching from an
 * IPlugin, connecting to a logger server by URI string, and reporting status-bar and service
 * information.
 */
namespace Common
{
	/// <summary>
	/// Интерфейс коннекшна
	/// </summary>
	public interface IConnection
	{
		StatusBarEventArgs		pubGetStatusBarArgs();

		void					pubAttachToPlugin(IPlugin parPlugin);
		void					pubDetachFromPlugin();
		void					pubConnectToLoggerServer(string parURI);
		void					pubDisconnectFromLoggerServer();
		bool					pubCheckConnection();

		string					pubGetDefaultPort();
		void					pubPluginVisibleChanged(bool parVisible);
		int						pubGetServiceState();
		string					pubGetServiceName();
	}
}
