/*
 * Reports whether the Windows logon shell is Explorer. It reads the Shell value under the Winlogon
 * key in the 64-bit view of HKEY_LOCAL_MACHINE and returns true when that value contains
 * explorer.exe. If the key cannot be opened, the result is false.
 */
using Microsoft.Win32;

namespace AppLaunchanger.Services
{
    public sealed class Shell
    {
        public static bool IsExplorerShell()
        {
            bool value = false;
            RegistryKey baseKey = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64);
            RegistryKey subKey = baseKey.OpenSubKey("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\Winlogon", false);
            if (subKey != null)
            {
                if (subKey.GetValue("Shell").ToString().Contains(@"explorer.exe"))
                {
                    value = true;
                }
                else
                {
                    value = false;
                }
                subKey.Close();
            }

            baseKey.Close();

            return value;
        }
    }
}
