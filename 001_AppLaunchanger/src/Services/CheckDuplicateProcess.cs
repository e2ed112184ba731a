using System;
using System.Diagnostics;

namespace AppLaunchanger.Services
{
    public sealed class CheckDuplicateProcess
    {
        /// <summary>
        /// ShowWindow command that restores a minimized window to its previous size and position.
        /// </summary>
        const int SW_RESTORE = 9;

        public static void WakeupPreviouseProcess()
        {
            // Judge of DUPLICATE by process name and directory.
            Process prevPrc = GetPreviousProcess();

            // Null when no other instance runs from the same executable path, so nothing is woken.
            if (prevPrc != null)
            {
                WakeupWindow(prevPrc.MainWindowHandle);
            }
        }

        #region Private Methods (2)

        // Judge of DUPLICATE by process name and directory.
        static Process GetPreviousProcess()
        {
            // Processes sharing the name but started from another path are not counted as
            // duplicates; paths are compared case-insensitively.
            Process presentPrc = Process.GetCurrentProcess();

            // Search of same process.
            foreach (Process prevPrc in Process.GetProcessesByName(presentPrc.ProcessName))
            {
                // Id check.
                if (prevPrc.Id != presentPrc.Id)
                {
                    // Is "MainModule.FileName" same?
                    try
                    {
                        if (string.Compare(prevPrc.MainModule.FileName,
                            presentPrc.MainModule.FileName, true, System.Globalization.CultureInfo.CurrentCulture) == 0)
                        {
                            return prevPrc;
                        }
                    }
                    catch (System.ComponentModel.Win32Exception)
                    {
                        // Another user's or an elevated process can't be read; it is skipped.
                    }
                }
            }
            return null;
        }

        static void WakeupWindow(IntPtr hWnd)
        {
            // Wake up window if window is minimized.
            if (NativeMethods.IsIconic(hWnd))
            {
                // Only minimized windows are restored, so a maximized instance keeps its state.
                NativeMethods.ShowWindowAsync(hWnd, SW_RESTORE);
            }
            // Activate previous window.
            NativeMethods.SetForegroundWindow(hWnd);
        }

        #endregion Private Methods
    }
}
