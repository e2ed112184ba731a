namespace BuzzerControl.Services;

using System.Collections.Generic;
using System.Linq;
using BuzzerControl.Interfaces;
using BuzzerControl.Models;
using DisplayDevice;

/// <summary>
/// Builds the display models from what the connected displays report, and switches their buzzers.
/// </summary>
public sealed class DisplayControl : IDisplayControl
{
    private const string ModelPSA6 = "PSA6";
    private const string DisplayImage = "pack://application:,,,/Resources/Images/Display.png";

    /// <summary>
    /// The display of model PSA6, or null when none is connected.
    /// </summary>
    public static IDisplayModel GetDisplayModelPSA6()
    {
        Display display = Displays.GetConnected().FirstOrDefault(d => d.Model == ModelPSA6);
        return display == null ? null : MakeDisplayModel(display);
    }

    public bool DisableBuzzer(string serialNumber)
    {
        return Displays.SetBuzzer(serialNumber, false);
    }

    public bool EnableBuzzer(string serialNumber)
    {
        return Displays.SetBuzzer(serialNumber, true);
    }

    /// <summary>
    /// The index-th of the displays other than PSA6, or null past the last.
    /// </summary>
    public IDisplayModel GetDisplayModel(int index)
    {
        List<Display> displays = Displays.GetConnected().Where(d => d.Model != ModelPSA6).ToList();
        return index < displays.Count ? MakeDisplayModel(displays[index]) : null;
    }

    private static IDisplayModel MakeDisplayModel(Display display)
    {
        return new DisplayModel(DisplayImage, display.Name, display.IsBuzzerOn, display.SerialNumber,
            display.IsBuzzerOn ? "On" : "Off");
    }
}
