/*
 * Describes the service to the installer machinery. RunInstaller(true) lets InstallHelper, called
 * from SelfInstaller, find this class in the assembly. The constructor adds a process installer
 * running as LocalSystem and a service installer that registers "BraneNo" with automatic start.
 */
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace BraneNo
{
    [RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        ServiceProcessInstaller serviceProcessInstaller;

        ServiceInstaller serviceInstaller;
    
        public ProjectInstaller()
        {
            serviceProcessInstaller = new ServiceProcessInstaller();
            serviceProcessInstaller.Account = ServiceAccount.LocalSystem;
            // With the LocalSystem account, the username and password are not used, so both stay
            // null.
            serviceProcessInstaller.Password = null;
            serviceProcessInstaller.Username = null;

            serviceInstaller = new ServiceInstaller();
            // Matches the ServiceName set in the BraneNo constructor.
            serviceInstaller.ServiceName = "BraneNo";
            serviceInstaller.DisplayName = "WELLAVEX Logger Service";
            serviceInstaller.Description = "WELLAVEX Audio Logger audio recording service.";
            serviceInstaller.StartType = ServiceStartMode.Automatic;
            Installers.AddRange(
                new Installer[] {
                serviceProcessInstaller,
                serviceInstaller
            });
        }
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }
}
