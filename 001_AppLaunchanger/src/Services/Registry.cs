/*
 * Stores the launcher's application list and title in the 64-bit view of HKEY_LOCAL_MACHINE, with
 * a custom branch the app edits and a default branch it copies from. Each entry is a four-digit
 * numbered sub key holding Name, Image and Path string values, and Title sits on the branch key
 * itself. Every method opens and closes its own keys through a few private helpers, so no handle
 * or state is shared between calls. Missing keys are created on write, and SortSubKey renumbers
 * entries so that GetNextSubKey can append after them.
 */
using System.Globalization;
using System.IO;
using System.Linq;

namespace AppLaunchanger.Services
{
    public sealed class Registry
    {
        internal static string KeyBase = "SOFTWARE\\SE_Platform\\AppLaunChanger\\";
        /// <summary>
        /// Both branch paths end in a backslash, so a sub key name can be appended directly, e.g.
        /// KeyCustom + "0003".
        /// </summary>
        internal static string KeyCustom = "SOFTWARE\\SE_Platform\\AppLaunChanger\\custom\\";
        internal static string KeyDefault = "SOFTWARE\\SE_Platform\\AppLaunChanger\\default\\";

        public static void DeleteApplicationImage(string subKeyName) { DeleteValue(KeyCustom + subKeyName, "Image"); }
        public static void DeleteSubKey(string subKeyName) { DeleteKey(KeyCustom, subKeyName); }
        /// <summary>
        /// A missing value comes back as string.Empty and never as null, because GetStringValue
        /// maps null to an empty string.
        /// </summary>
        public static string GetApplicationImage(string subKeyName) { return GetStringValue(KeyCustom + subKeyName, "Image"); }
        public static string GetApplicationName(string subKeyName) { return GetStringValue(KeyCustom + subKeyName, "Name"); }
        public static string GetApplicationPath(string subKeyName) { return GetStringValue(KeyCustom + subKeyName, "Path"); }

        public static string GetDefaultImage(string subKeyName) { return GetStringValue(KeyDefault + subKeyName, "Image"); }
        public static string GetDefaultName(string subKeyName) { return GetStringValue(KeyDefault + subKeyName, "Name"); }
        /// <summary>
        /// Returns the first default sub key whose Path equals the given path exactly, using a
        /// case-sensitive comparison, or null when none matches.
        /// </summary>
        public static string GetDefaultSubKey(string path)
        {
            string subKeyName = null;
            foreach (string keyName in EnumrateSubKey(KeyDefault))
            {
                if (path == GetStringValue(KeyDefault + keyName, "Path"))
                {
                    subKeyName = keyName;
                    break;
                }
            }
            return subKeyName;
        }
        /// <summary>
        /// Takes the last numeric name in enumeration order, stopping at the first non-numeric
        /// name, and adds one; e.g. keys 0000, 0001 and 0002 give "0003". With no custom keys the
        /// result is "0001", and once the last number is 9999 the result stays "9999" instead of
        /// growing to five digits.
        /// </summary>
        public static string GetNextSubKey()
        {
            int id = 0;
            foreach (string keyName in EnumrateSubKey(KeyCustom))
            {
                int target;
                if (!int.TryParse(keyName, out target))
                {
                    break;
                }
                else
                {
                    id = target;
                }
            }
            if (id != 9999)
            {
                id++;
            }
            return id.ToString("0000", CultureInfo.CurrentCulture);
        }
        /// <summary>
        /// Returns the zero-based position of subKeyName among the custom sub keys; if the name is
        /// absent, the loop runs to the end and returns the total count, e.g. 3 for three keys.
        /// </summary>
        public static int GetNumberOfSubKey(string subKeyName)
        {
            int num = 0;
            foreach (string keyName in EnumrateSubKey(KeyCustom))
            {
                if (keyName == subKeyName)
                {
                    break;
                }
                num++;
            }
            return num;
        }
        /// <summary>
        /// Unlike GetStringValue, this returns null rather than an empty string when the custom key
        /// or its Title value is missing.
        /// </summary>
        public static string GetTitle()
        {
            Microsoft.Win32.RegistryKey baseKey = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64);
            Microsoft.Win32.RegistryKey subKey = baseKey.OpenSubKey(KeyCustom);
            string value = null;
            if (subKey != null)
            {
                if (subKey.GetValue("Title") != null)
                {
                    value = subKey.GetValue("Title").ToString();
                }
                subKey.Close();
            }
            baseKey.Close();
            return value;
        }
        /// <summary>
        /// Deletes every custom sub key first, then copies each default entry's Name, Image and
        /// Path under the same sub key name, and finally copies the Title; any value missing on the
        /// default side is written as an empty string.
        /// </summary>
        public static void ResetApplications()
        {
            foreach (string keyName in EnumrateSubKey(KeyCustom))
            {
                DeleteKey(KeyCustom, keyName);
            }
            foreach (string keyName in EnumrateSubKey(KeyDefault))
            {
                SetStringValue(KeyCustom + keyName, "Name", GetStringValue(KeyDefault + keyName, "Name"));
                SetStringValue(KeyCustom + keyName, "Image", GetStringValue(KeyDefault + keyName, "Image"));
                SetStringValue(KeyCustom + keyName, "Path", GetStringValue(KeyDefault + keyName, "Path"));
            }
            SetStringValue(KeyCustom, "Title", GetStringValue(KeyDefault, "Title"));
        }
        public static void SetApplicationImage(string subKeyName, string image) { SetStringValue(KeyCustom + subKeyName, "Image", image); }
        public static void SetApplicationName(string subKeyName, string name) { SetStringValue(KeyCustom + subKeyName, "Name", name); }
        public static void SetApplicationPath(string subKeyName, string path) { SetStringValue(KeyCustom + subKeyName, "Path", path); }
        /// <summary>
        /// Renames custom entries, in enumeration order, to 0000, 0001 and so on. E.g. with keys
        /// 0000, 0002 and 0005, the loop leaves 0000 in place, moves 0002 to 0001 and moves 0005 to
        /// 0002.
        /// </summary>
        public static void SortSubKey()
        {
            int oldId = 0;
            string newName = null;
            foreach (string oldName in EnumrateSubKey(KeyCustom))
            {
                newName = oldId.ToString("0000", CultureInfo.CurrentCulture);
                if (newName != oldName)
                {
                    string image = GetStringValue(KeyCustom + oldName, "Image");
                    if (image != null)
                    {
                        SetStringValue(KeyCustom + newName, "Image", image);
                    }
                    SetStringValue(KeyCustom + newName, "Name", GetStringValue(KeyCustom + oldName, "Name"));
                    SetStringValue(KeyCustom + newName, "Path", GetStringValue(KeyCustom + oldName, "Path"));

                    // The old key is deleted only after all of its values have been written under
                    // the new name, so its data is never lost mid-move.
                    DeleteKey(KeyCustom, oldName);
                }
                oldId++;
            }
        }

        /// <summary>
        /// When filePath matches a default entry, that entry's image and name are reused. Otherwise
        /// any stored image is removed and the name becomes the file name without its extension,
        /// e.g. C:\Apps\viewer.exe gives viewer. The path is written in both cases.
        /// </summary>
        internal static void SetApplication(string subKeyName, string filePath)
        {
            string defaultSubKey = GetDefaultSubKey(filePath);
            if (defaultSubKey == null)
            {
                DeleteApplicationImage(subKeyName);
                SetApplicationName(subKeyName, Path.GetFileNameWithoutExtension(filePath));
            }
            else
            {
                SetApplicationImage(subKeyName, GetDefaultImage(defaultSubKey));
                SetApplicationName(subKeyName, GetDefaultName(defaultSubKey));
            }
            SetApplicationPath(subKeyName, filePath);
        }
        /// <summary>
        /// CreateSubKey creates the custom key if it is absent, so a title can be set before any
        /// entry exists.
        /// </summary>
        internal static void SetTitle(string title)
        {
            Microsoft.Win32.RegistryKey baseKey = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64);
            Microsoft.Win32.RegistryKey subKey = baseKey.CreateSubKey(KeyCustom);
            if (subKey != null)
            {
                subKey.SetValue("Title", title);
                subKey.Close();
            }
            baseKey.Close();
        }

        /// <summary>
        /// Opens the parent with CreateSubKey, which also creates it when it is missing, and then
        /// removes the sub key together with all of its children.
        /// </summary>
        private static void DeleteKey(string key, string subKey)
        {
            Microsoft.Win32.RegistryKey baseKey = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64);
            Microsoft.Win32.RegistryKey parentKey = baseKey.CreateSubKey(key);
            if (parentKey != null)
            {
                parentKey.DeleteSubKeyTree(subKey);
                parentKey.Close();
            }
            baseKey.Close();
        }
        private static void DeleteValue(string key, string valueName)
        {
            Microsoft.Win32.RegistryKey baseKey = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64);
            Microsoft.Win32.RegistryKey subKey = baseKey.CreateSubKey(key);
            if (subKey != null)
            {
                // Checking first avoids the exception that RegistryKey.DeleteValue throws for a
                // value that does not exist.
                if (subKey.GetValue(valueName) != null)
                {
                    subKey.DeleteValue(valueName);
                }
                subKey.Close();
            }
            baseKey.Close();
        }

        /// <summary>
        /// Returns an empty array when the key does not exist, so the callers' loops run zero
        /// times.
        /// </summary>
        private static string[] EnumrateSubKey(string key)
        {
            string[] subKeyNames = {};
            Microsoft.Win32.RegistryKey baseKey = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64);
            Microsoft.Win32.RegistryKey subKey = baseKey.OpenSubKey(key);
            if (subKey != null)
            {
                subKeyNames = subKey.GetSubKeyNames();
                subKey.Close();
            }
            baseKey.Close();
            return subKeyNames;
        }
        private static string GetStringValue(string key, string valueName)
        {
            Microsoft.Win32.RegistryKey baseKey = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64);
            string value = null;
            Microsoft.Win32.RegistryKey subKey = baseKey.OpenSubKey(key);
            if (subKey != null)
            {
                // Checking the value names first prevents ToString from being called on a null
                // result for a missing value.
                if (subKey.GetValueNames().Contains(valueName))
                {
                    value = subKey.GetValue(valueName).ToString();
                }
                subKey.Close();
            }
            baseKey.Close();

            if (value == null)
                return string.Empty;

            return value;
        }
        /// <summary>
        /// Writes the value as a string, creating the key path if it does not yet exist.
        /// </summary>
        private static void SetStringValue(string key, string valueName, string value)
        {
            Microsoft.Win32.RegistryKey baseKey = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64);
            Microsoft.Win32.RegistryKey subKey = baseKey.CreateSubKey(key);
            if (subKey != null)
            {
                subKey.SetValue(valueName, value);
                subKey.Close();
            }
            baseKey.Close();
        }
    }
}
