/*
 * Checks whether the current Windows user is in the Administrators role, and relaunches this
 * executable through a fixed external launcher program. Edit mode and normal mode each pass their
 * own argument set. Both modes go through PerformRestart, which starts the launcher, blocks until
 * it exits, and shuts down the current WPF application only when the launcher returns exit code 0.
 */
using System.Diagnostics;
using System.Reflection;
using System.Security.Principal;
using System.Windows;

namespace AppLaunchanger.Services
{
    class RestartManage
    {
        public static bool IsAdministrator()
        {
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            WindowsPrincipal principal = new WindowsPrincipal(identity);

            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }

        public static void RunAsEditMode()
        {
            // Location is the full path of the running assembly. It is wrapped in quotes in the
            // arguments so that a path with spaces stays a single argument.
            string executable = Assembly.GetExecutingAssembly().Location;
            string arguments = $"-uwfcheck -runas -path \"{executable}\" -edit -multirun";

            PerformRestart(arguments);
        }
        public static void RunAsNormalMode()
        {
            string executable = Assembly.GetExecutingAssembly().Location;
            string arguments = $"-path \"{executable}\" -multirun";

            PerformRestart(arguments);
        }

        /// <summary>
        /// If the launcher fails to start or exits with a non-zero code, the method returns and
        /// this instance keeps running.
        /// </summary>
        private static void PerformRestart(string arguments)
        {
                try
                {
                    using (Process process = new Process())
                    {
                        process.StartInfo.FileName = "C:\\Program Files\\Zallanex Electric\\Utilities\\RunProcess\\RunProcess.exe";
                        process.StartInfo.Arguments = arguments;

                        process.Start();
                        process.WaitForExit();

                        if (process.ExitCode != 0)
                        {
                            return;
                        }
                    }
                }
                catch
                {
                    return;
                }

                Application.Current.Shutdown();
            
        }
    }
}
