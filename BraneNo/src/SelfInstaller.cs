/*
 * Installs or uninstalls this executable as a service by passing its own path to
 * ManagedInstallerClass.InstallHelper, which runs the installers found in that assembly.
 */
using System.Reflection;
using System.ServiceProcess;
using System.Configuration.Install;

namespace BraneNo
{
    public static class SelfInstaller
    {
        /// <summary>
        /// Read once, when the class is first used. It is the location of the assembly that
        /// contains this code, so the service registers its own executable.
        /// </summary>
        private static readonly string _exePath = Assembly.GetExecutingAssembly().Location;

        /// <summary>
        /// Any exception is traced and reported as false; the caller in Main ignores the result.
        /// </summary>
        public static bool InstallMe()
        {
            try
            {
                ManagedInstallerClass.InstallHelper(new[] { _exePath });
            }
            catch (System.Exception e)
            {
                System.Diagnostics.Trace.WriteLine("BraneNo: install failure: " + e.ToString());
                return false;
            }
            return true;
        }

        public static bool UninstallMe()
        {
            try
            {
                // Putting "/u" before the path makes InstallHelper run the uninstall action
                // instead of install. Failures are handled the same way as in InstallMe.
                ManagedInstallerClass.InstallHelper(new[] { "/u", _exePath });
            }
            catch (System.Exception e)
            {
                System.Diagnostics.Trace.WriteLine("BraneNo: uninstall failure: " + e.ToString());
                return false;
            }
            return true;
        }
    }
}
