/*
 * Runs the logger server from the console in place of the BraneNo Windows service: it stops that
 * service if needed, sets up the working directory and remoting, then starts the server.
 */
using System;
using System.ServiceProcess;

using CSharpUtils;
using LoggerPluginConnection;

public class Server
{
    public static void Main()
    {
        ServiceController controller = new ServiceController("BraneNo");
        Console.WriteLine("Service status: " + controller.Status);

        // A Stopped or StopPending service is left as it is, so no stop is requested.
        if (!(controller.Status == ServiceControllerStatus.Stopped || controller.Status == ServiceControllerStatus.StopPending))
        {
            Console.WriteLine("Stopping service, please start it again if needed...");
            // Stop only requests stopping, so the Stopped state is waited for before serving.
            controller.Stop();
            controller.WaitForStatus(ServiceControllerStatus.Stopped);
            Console.WriteLine("Service was stopped.");
        }

        CommonServerInitialization.ConfigureWorkingDirectoryAndRemoting();

        LoggerServerHandler lsh = LoggerServerHandler.Instance;
        lsh.pubStartServer();

        // Blocks until a console line is entered, and the server keeps running until then.
        Console.ReadLine();

        lsh.pubStopServer();
    }
}
