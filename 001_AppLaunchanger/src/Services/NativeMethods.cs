/*
 * Imports user32 functions that tell whether a window is minimized, change its show state, and
 * bring it to the foreground.
 */
using System;
using System.Runtime.InteropServices;

namespace AppLaunchanger.Services
{
    internal class NativeMethods
    {
        #region Methods (3)


        [DllImport("user32.dll", CharSet=System.Runtime.InteropServices.CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool IsIconic(IntPtr hWnd);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// ShowWindowAsync posts the command to the window's own thread and returns without
        /// waiting; nCmdShow takes Win32 SW_ values.
        /// </summary>
        [DllImport("user32.dll", CharSet=System.Runtime.InteropServices.CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);


        #endregion Methods
    }
}
