/*
 * Exposes one display to the view as a bindable item, reading and writing its IDisplayModel and
 * raising PropertyChanged after each write. Toggling IsChecked first sends the buzzer change to
 * IDisplayControl by the model's serial number. The new state is stored only when that call
 * returns true.
 */
namespace BuzzerControl.ViewModels;

using System.ComponentModel;
using BuzzerControl.Interfaces;

public sealed class DisplayModelViewModel : INotifyPropertyChanged
{
    private readonly IDisplayControl _displayControl;
    private readonly IDisplayModel _displayModel;

    public DisplayModelViewModel(
        IDisplayModel displayModel,
        IDisplayControl displayControl)
    {
        this._displayModel = displayModel;
        this._displayControl = displayControl;
    }

    public event PropertyChangedEventHandler PropertyChanged;

    public string DisplayImage
    {
        get
        {
            return this._displayModel.DisplayImage;
        }

        set
        {
            this._displayModel.DisplayImage = value;
            NotifyPropertyChanged(nameof(this.DisplayImage));
        }
    }

    public string DisplayName
    {
        get
        {
            return this._displayModel.DisplayName;
        }

        set
        {
            this._displayModel.DisplayName = value;
            NotifyPropertyChanged(nameof(this.DisplayName));
        }
    }

    public bool IsChecked
    {
        get
        {
            return this._displayModel.IsChecked;
        }
        
        // When the enable or disable call returns false, the setter returns before touching the
        // model, so IsChecked and SwitchStatus keep their old values and no notification is
        // raised.
        set
        {
            if (value)
            {
                if (false == this._displayControl.EnableBuzzer(this._displayModel.SerialNumber))
                {
                    return;
                }

                // SwitchStatus is set before IsChecked is stored, so checking raises the
                // SwitchStatus change ("On") first and the IsChecked change after it.
                this.SwitchStatus = "On";
            }
            else
            {
                if (false == this._displayControl.DisableBuzzer(this._displayModel.SerialNumber))
                {
                    return;
                }
                
                this.SwitchStatus = "Off";
            }

            this._displayModel.IsChecked = value;
            NotifyPropertyChanged(nameof(this.IsChecked));
        }
    }

    public string SwitchStatus
    {
        get
        {
            return this._displayModel.SwitchStatus;
        }

        set
        {
            this._displayModel.SwitchStatus = value;
            NotifyPropertyChanged(nameof(this.SwitchStatus));
        }
    }

    /// <summary>
    /// Both bindable classes raise change events this way, passing the property name for the view
    /// to re-read.
    /// </summary>
    private void NotifyPropertyChanged(string propertyName)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
