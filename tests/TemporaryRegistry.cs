/*
 * Gives the registry tests one temporary store for their whole collection. xUnit creates the
 * fixture once for the Registry collection, passes it to each test's constructor and disposes it
 * after the last test. The static Write and Read helpers open the 64-bit LocalMachine view, the
 * same view the tests list subkeys from.
 */
using System;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Points Mono's machine registry at a fresh temporary folder before the first registry call,
    /// so that no test touches the machine's store, and empties the launcher's keys for each test.
    /// </summary>
    public sealed class TemporaryRegistry : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public TemporaryRegistry()
        {
            // Set in the fixture's constructor, which xUnit runs before any test in the collection
            // makes a registry call.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", folder);
        }

        public void Clear()
        {
            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            {
                // The false argument makes a key that was never created, as before the first test,
                // be skipped instead of raising an error.
                baseKey.DeleteSubKeyTree(AppLaunchanger.Services.Registry.KeyCustom, false);
                baseKey.DeleteSubKeyTree(AppLaunchanger.Services.Registry.KeyDefault, false);
            }
        }

        public static void Write(string key, string valueName, string value)
        {
            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            using (RegistryKey subKey = baseKey.CreateSubKey(key))
            {
                subKey.SetValue(valueName, value);
            }
        }

        public static object Read(string key, string valueName)
        {
            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            using (RegistryKey subKey = baseKey.OpenSubKey(key))
            {
                // A missing key gives null, the same as a missing value.
                return subKey?.GetValue(valueName);
            }
        }

        public void Dispose()
        {
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }
    }

    [CollectionDefinition("Registry")]
    public sealed class RegistryCollection : ICollectionFixture<TemporaryRegistry>
    {
    }
}
