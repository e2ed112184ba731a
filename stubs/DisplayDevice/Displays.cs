// Stand-in for the library of the connected displays and their buzzers, a device that is not
// rebuilt here. It reads the displays from the text file named by the environment variable
// BUZZERCONTROL_DISPLAYS, one display a line: serial number, name, model, buzzer On or Off,
// comma-separated. No variable, no file or an empty file means no display.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace DisplayDevice
{
    public sealed class Display
    {
        public string SerialNumber { get; set; }
        public string Name { get; set; }
        public string Model { get; set; }
        public bool IsBuzzerOn { get; set; }
    }

    public static class Displays
    {
        public const string FileVariable = "BUZZERCONTROL_DISPLAYS";

        /// <summary>
        /// The connected displays, in the file's order.
        /// </summary>
        public static IList<Display> GetConnected()
        {
            string path = Environment.GetEnvironmentVariable(FileVariable);
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return new List<Display>();
            }

            return File.ReadAllLines(path)
                .Where(line => line.Trim().Length > 0)
                .Select(line => line.Split(',').Select(field => field.Trim()).ToArray())
                .Select(fields => new Display
                {
                    SerialNumber = fields[0],
                    Name = fields[1],
                    Model = fields[2],
                    IsBuzzerOn = string.Equals(fields[3], "On", StringComparison.OrdinalIgnoreCase),
                })
                .ToList();
        }

        /// <summary>
        /// Switches the buzzer of the display with this serial number and writes the file back.
        /// False, and nothing written, when no display has that serial number.
        /// </summary>
        public static bool SetBuzzer(string serialNumber, bool isOn)
        {
            IList<Display> displays = GetConnected();
            Display display = displays.FirstOrDefault(d => d.SerialNumber == serialNumber);
            if (display == null)
            {
                return false;
            }

            display.IsBuzzerOn = isOn;
            File.WriteAllLines(Environment.GetEnvironmentVariable(FileVariable), displays.Select(d =>
                string.Join(",", d.SerialNumber, d.Name, d.Model, d.IsBuzzerOn ? "On" : "Off")));
            return true;
        }
    }
}
