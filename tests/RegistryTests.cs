/*
 * Checks the launcher's Registry service against the temporary machine registry shared through the
 * Registry collection. Each constructor calls the fixture's Clear, so every test starts with
 * neither the custom nor the default key. Entries are subkeys under KeyCustom or KeyDefault named
 * by four-digit numbers, each holding Name, Image and Path values written by WriteEntry. The tests
 * cover naming an entry after its file or after a matching default, deleting, resetting to the
 * defaults with the title, the title itself, renaming, the next free number and renumbering.
 */
using System.IO;
using System.Linq;
using AppLaunchanger.Services;
using Xunit;

namespace Tests
{
    [Collection("Registry")]
    public sealed class RegistryTests
    {
        public RegistryTests(TemporaryRegistry registry)
        {
            // xUnit makes a new class instance per test, so clearing here empties both keys before
            // each one.
            registry.Clear();
        }

        [Fact]
        public void SetApplicationNamesAPathAfterItsFileOrAfterTheDefaultEntryThatHoldsIt()
        {
            string viewer = Path.Combine("Tools", "Viewer.exe");
            string notes = Path.Combine("Other", "Notes.exe");
            WriteEntry(Registry.KeyDefault + "0000", "Picture Viewer", "Viewer.png", viewer);

            // The viewer path matches default entry 0000, so the entry is expected to take that
            // entry's name and image.
            Registry.SetApplication("0001", viewer);
            Assert.Equal("Picture Viewer", Registry.GetApplicationName("0001"));
            Assert.Equal("Viewer.png", Registry.GetApplicationImage("0001"));
            Assert.Equal(viewer, Registry.GetApplicationPath("0001"));

            // Notes.exe matches no default entry, so the expected name is the file name without
            // its extension, and no Image value is expected.
            Registry.SetApplication("0001", notes);
            Assert.Equal("Notes", Registry.GetApplicationName("0001"));
            Assert.Null(TemporaryRegistry.Read(Registry.KeyCustom + "0001", "Image"));
            Assert.Equal(notes, Registry.GetApplicationPath("0001"));
        }

        [Fact]
        public void DeleteSubKeyRemovesTheEntryWithAllItsValues()
        {
            WriteEntry(Registry.KeyCustom + "0001", "Viewer", "Viewer.png", "Viewer.exe");
            WriteEntry(Registry.KeyCustom + "0002", "Notes", "Notes.png", "Notes.exe");

            Registry.DeleteSubKey("0001");

            Assert.Equal(new[] { "0002" }, SubKeyNames(Registry.KeyCustom));
            // A deleted entry is expected to read back as empty strings, not null.
            Assert.Equal("", Registry.GetApplicationName("0001"));
            Assert.Equal("", Registry.GetApplicationImage("0001"));
            Assert.Equal("", Registry.GetApplicationPath("0001"));
        }

        [Fact]
        public void ResetApplicationsReplacesEveryCustomEntryByTheDefaultOnesAndCopiesTheTitle()
        {
            WriteEntry(Registry.KeyDefault + "0000", "Viewer", "Viewer.png", "Viewer.exe");
            WriteEntry(Registry.KeyDefault + "0001", "Notes", "Notes.png", "Notes.exe");
            TemporaryRegistry.Write(Registry.KeyDefault, "Title", "Factory");
            WriteEntry(Registry.KeyCustom + "0000", "Mine", "Mine.png", "Mine.exe");
            WriteEntry(Registry.KeyCustom + "0007", "Other", "Other.png", "Other.exe");
            // The custom title is set to differ from the default one, so the final assertion shows
            // that the reset copied Factory over it.
            Registry.SetTitle("Edited");

            Registry.ResetApplications();

            // Custom 0007 is gone, and exactly the default numbers 0000 and 0001 remain.
            Assert.Equal(new[] { "0000", "0001" }, SubKeyNames(Registry.KeyCustom));
            Assert.Equal("Viewer", Registry.GetApplicationName("0000"));
            Assert.Equal("Viewer.png", Registry.GetApplicationImage("0000"));
            Assert.Equal("Viewer.exe", Registry.GetApplicationPath("0000"));
            Assert.Equal("Notes", Registry.GetApplicationName("0001"));
            Assert.Equal("Notes.png", Registry.GetApplicationImage("0001"));
            Assert.Equal("Notes.exe", Registry.GetApplicationPath("0001"));
            Assert.Equal("Factory", Registry.GetTitle());
        }

        [Fact]
        public void GetTitleReadsBackWhatSetTitleWroteAndIsNullWhereNoneIsSet()
        {
            // Cleared keys hold no title, so null is expected before any write.
            Assert.Null(Registry.GetTitle());

            Registry.SetTitle("Line 3 tools");

            Assert.Equal("Line 3 tools", Registry.GetTitle());
        }

        [Fact]
        public void SetApplicationNameIsReadBackByTheName()
        {
            WriteEntry(Registry.KeyCustom + "0001", "Viewer", "Viewer.png", "Viewer.exe");

            Registry.SetApplicationName("0001", "Photos");

            Assert.Equal("Photos", Registry.GetApplicationName("0001"));
            Assert.Equal("Viewer.exe", Registry.GetApplicationPath("0001"));
        }

        /// <summary>
        /// With no entry the next number is 0001, after 0004 it is 0005, and 9999 is expected back
        /// unchanged rather than 10000.
        /// </summary>
        [Theory]
        [InlineData(null, "0001")]
        [InlineData("0004", "0005")]
        [InlineData("9999", "9999")]
        public void GetNextSubKeyFollowsTheLastEntryAndStaysAt9999(string lastEntry, string expected)
        {
            if (lastEntry != null)
            {
                WriteEntry(Registry.KeyCustom + lastEntry, "Viewer", "Viewer.png", "Viewer.exe");
            }

            Assert.Equal(expected, Registry.GetNextSubKey());
        }

        [Fact]
        public void SortSubKeyRenumbersALoneEntryTo0000KeepingItsValues()
        {
            WriteEntry(Registry.KeyCustom + "0005", "Viewer", "Viewer.png", "Viewer.exe");

            Registry.SortSubKey();

            Assert.Equal(new[] { "0000" }, SubKeyNames(Registry.KeyCustom));
            Assert.Equal("Viewer", Registry.GetApplicationName("0000"));
            Assert.Equal("Viewer.png", Registry.GetApplicationImage("0000"));
            Assert.Equal("Viewer.exe", Registry.GetApplicationPath("0000"));
        }

        private static void WriteEntry(string key, string name, string image, string path)
        {
            TemporaryRegistry.Write(key, "Name", name);
            TemporaryRegistry.Write(key, "Image", image);
            TemporaryRegistry.Write(key, "Path", path);
        }

        private static string[] SubKeyNames(string key)
        {
            using (var baseKey = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64))
            using (var subKey = baseKey.OpenSubKey(key))
            {
                // Sorted by name, so the comparison does not depend on the order in which the
                // registry enumerates subkeys.
                return subKey.GetSubKeyNames().OrderBy(name => name).ToArray();
            }
        }
    }
}
