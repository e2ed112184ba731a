namespace BuzzerControl.Interfaces;

/// <summary>
/// One connected display as the view shows it. IsChecked is the buzzer state, and SwitchStatus
/// its text, "On" or "Off".
/// </summary>
public interface IDisplayModel
{
    string DisplayImage { get; set; }
    string DisplayName { get; set; }
    bool IsChecked { get; set; }
    string SerialNumber { get; }
    string SwitchStatus { get; set; }
}
