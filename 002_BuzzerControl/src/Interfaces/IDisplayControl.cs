namespace BuzzerControl.Interfaces;

/// <summary>
/// Switches a display's buzzer. Each call returns true when the display took the change.
/// </summary>
public interface IDisplayControl
{
    bool DisableBuzzer(string serialNumber);
    bool EnableBuzzer(string serialNumber);
}
