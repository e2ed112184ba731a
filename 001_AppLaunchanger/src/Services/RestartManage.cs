using System.Diagnostics;
using System.Reflection;
using System.Security.Principal;
using System.Windows;

namespace AppLaunchanger.Services
{
    /// <summary>
    /// Restarts the launcher through an external RunProcess helper, passing this executable's path.
    /// </summary>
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
            string executable = Assembly.GetExecutingAssembly().Location;
            // Edit mode adds -uwfcheck, -runas and -edit, and normal mode omits them.
            string argPath = $"-uwfcheck -runas -path \"{executable}\" -edit -multirun";

            PerformRestart(argPath);
        }
        public static void RunAsNormalMode()
        {
            string executable = Assembly.GetExecutingAssembly().Location;
            string argPath = $"-path \"{executable}\" -multirun";

            PerformRestart(argPath);
        }

        /// <summary>
        /// Blocks until the helper exits. This instance shuts down only when the helper returns 0.
        /// An exception or a nonzero code leaves it running.
        /// </summary>
        private static void PerformRestart(string argPath)
        {
                try
                {
                    using (Process process = new Process())
                    {
                        process.StartInfo.FileName = "C:\\Program Files\\Zallanex Electric\\Utilities\\RunProcess\\RunProcess.exe";
                        process.StartInfo.Arguments = argPath;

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
