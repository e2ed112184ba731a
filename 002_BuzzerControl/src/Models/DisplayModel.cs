/*
 * Holds one display's image, name, buzzer state and its On/Off text as settable properties; only
 * the serial number is fixed once the constructor has set it.
 */
namespace BuzzerControl.Models;

using BuzzerControl.Interfaces;

public sealed class DisplayModel : IDisplayModel
{
    public DisplayModel(string displayImage, string displayName, bool isChecked, string serialNumber, string switchStatus)
    {
        DisplayImage = displayImage;
        DisplayName = displayName;
        IsChecked = isChecked;
        SerialNumber = serialNumber;
        SwitchStatus = switchStatus;
    }

    public string DisplayImage { get; set; }
    public string DisplayName { get; set; }
    public bool IsChecked { get; set; }
    public string SerialNumber { get; }
    public string SwitchStatus { get; set; }
}
