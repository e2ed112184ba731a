/*
 * Tests the display services against a temporary text file of three displays, which the
 * constructor writes and names through BUZZERCONTROL_DISPLAYS; Displays reads that file on every
 * call. xUnit builds a new instance for each test, so every test starts from the same three lines.
 * Dispose clears the variable and deletes the file afterwards. The tests cover model lookup by
 * index, a buzzer switch made through the view model and carried down to the file, and a switch
 * that finds no matching display.
 */
using System;
using System.IO;
using BuzzerControl.Services;
using BuzzerControl.ViewModels;
using Xunit;

namespace Tests
{
    public sealed class DisplayControlTests : IDisposable
    {
        private readonly string file = Path.GetTempFileName();

        public DisplayControlTests()
        {
            File.WriteAllLines(file, new[]
            {
                "S-100,Front Display,PSB2,Off",
                "S-200,Operator Panel,PSA6,On",
                "S-300,Rear Display,PSC1,On",
            });
            Environment.SetEnvironmentVariable("BUZZERCONTROL_DISPLAYS", file);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("BUZZERCONTROL_DISPLAYS", null);
            File.Delete(file);
        }

        [Fact]
        public void DisplaysComeByIndexInTheFilesOrderWithPSA6Apart()
        {
            var control = new DisplayControl();

            var psa6 = DisplayControl.GetDisplayModelPSA6();
            // With S-200 (PSA6) left out, index 0 is S-100 and index 1 is S-300, and index 2 is
            // past the two that remain, hence the null below.
            var first = control.GetDisplayModel(0);
            var second = control.GetDisplayModel(1);

            Assert.Equal("Operator Panel", psa6.DisplayName);
            Assert.Equal("S-200", psa6.SerialNumber);
            Assert.Equal("Front Display", first.DisplayName);
            Assert.False(first.IsChecked);
            Assert.Equal("Off", first.SwitchStatus);
            Assert.Equal("Rear Display", second.DisplayName);
            Assert.True(second.IsChecked);
            Assert.Equal("On", second.SwitchStatus);
            Assert.False(string.IsNullOrEmpty(second.DisplayImage));
            Assert.Null(control.GetDisplayModel(2));
        }

        [Fact]
        public void CheckingADisplaySwitchesItsBuzzerAndItsStatus()
        {
            var control = new DisplayControl();
            var viewModel = new DisplayModelViewModel(control.GetDisplayModel(0), control);

            viewModel.IsChecked = true;

            Assert.True(viewModel.IsChecked);
            Assert.Equal("On", viewModel.SwitchStatus);
            // SetBuzzer writes every display back joined by bare commas, so the line comes back
            // with On and no spaces.
            Assert.Equal("S-100,Front Display,PSB2,On", File.ReadAllLines(file)[0]);
            Assert.True(control.GetDisplayModel(0).IsChecked);

            viewModel.IsChecked = false;

            Assert.False(viewModel.IsChecked);
            Assert.Equal("Off", viewModel.SwitchStatus);
            Assert.Equal("S-100,Front Display,PSB2,Off", File.ReadAllLines(file)[0]);
        }

        [Fact]
        public void ARefusedChangeLeavesTheCheckAndTheStatusAsTheyWere()
        {
            var control = new DisplayControl();
            var viewModel = new DisplayModelViewModel(control.GetDisplayModel(0), control);
            // With S-100 gone from the file, SetBuzzer finds no match and returns false without
            // writing; the assertions below expect the view model to keep its old check and
            // status.
            File.WriteAllLines(file, new[] { "S-300,Rear Display,PSC1,On" });

            viewModel.IsChecked = true;

            Assert.False(viewModel.IsChecked);
            Assert.Equal("Off", viewModel.SwitchStatus);
            Assert.Equal(new[] { "S-300,Rear Display,PSC1,On" }, File.ReadAllLines(file));
        }
    }
}
