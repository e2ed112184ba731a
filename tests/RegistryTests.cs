using System.IO;
using AppLaunchanger.Services;
using Xunit;

namespace Tests
{
    [Collection("Registry")]
    public sealed class RegistryTests
    {
        public RegistryTests(TemporaryRegistry registry)
        {
            registry.Clear();
        }

        [Fact]
        public void SetApplicationNamesAPathAfterItsFileOrAfterTheDefaultEntryThatHoldsIt()
        {
            string viewer = Path.Combine("Tools", "Viewer.exe");
            string notes = Path.Combine("Other", "Notes.exe");
            TemporaryRegistry.Write(Registry.KeyDefault + "0000", "Name", "Picture Viewer");
            TemporaryRegistry.Write(Registry.KeyDefault + "0000", "Image", "Viewer.png");
            TemporaryRegistry.Write(Registry.KeyDefault + "0000", "Path", viewer);

            Registry.SetApplication("0001", viewer);
            Assert.Equal("Picture Viewer", Registry.GetApplicationName("0001"));
            Assert.Equal("Viewer.png", Registry.GetApplicationImage("0001"));
            Assert.Equal(viewer, Registry.GetApplicationPath("0001"));

            Registry.SetApplication("0001", notes);
            Assert.Equal("Notes", Registry.GetApplicationName("0001"));
            Assert.Null(TemporaryRegistry.Read(Registry.KeyCustom + "0001", "Image"));
            Assert.Equal(notes, Registry.GetApplicationPath("0001"));
        }
    }
}
