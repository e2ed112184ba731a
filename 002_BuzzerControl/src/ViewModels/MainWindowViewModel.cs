/*
 * Builds the window's list of displays when it is constructed. A PSA6 display from a static lookup
 * is placed first when present. Displays are then requested by index 0 to 127 until one returns
 * null. Items named Front Display are moved to the front, and the rest are appended in order. The
 * count found sets the error visibility and the window width, and ClickOk shuts the application
 * down.
 */
namespace BuzzerControl.ViewModels;

using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using BuzzerControl.Commands;
using BuzzerControl.Interfaces;
using BuzzerControl.Services;

public sealed class MainWindowViewModel : INotifyPropertyChanged
{
    private Visibility _errorVisibility;

    public ObservableCollection<DisplayModelViewModel> DisplayModels { get; set; } = new ObservableCollection<DisplayModelViewModel>();

    public MainWindowViewModel()
    {
        DisplayControl ctrl = new DisplayControl();

        IDisplayModel disp = null;
        DisplayModelViewModel vm = null;
        int contentsCount = 0;

        disp = DisplayControl.GetDisplayModelPSA6();
        if (null != disp)
        {
            vm = new DisplayModelViewModel(disp, ctrl);
            this.DisplayModels.Insert(0, vm);
            contentsCount += 1;
        }

        // ResizeWindow runs only when a lookup returns null. If all 128 indexes return displays,
        // the loop ends without resizing.
        foreach (var i in Enumerable.Range(0, 128))
        {
            disp = ctrl.GetDisplayModel(i);
            if (null == disp)
            {
                // i counts the indexed displays found before the first null, so with the PSA6
                // display and three indexed ones this passes 4.
                ResizeWindow(i + contentsCount);
                break;
            }

            vm = new DisplayModelViewModel(disp, ctrl);
            if ("Front Display" == vm.DisplayName)
            {
                // Inserting at 0 puts a Front Display ahead of the PSA6 item as well.
                this.DisplayModels.Insert(0, vm);
            }
            else
            {
                this.DisplayModels.Add(vm);
            }
        }

        this.ClickOk = new DelegateCommand(CloseWindow);
    }

    public event PropertyChangedEventHandler PropertyChanged;

    public ICommand ClickOk { get; }

    public Visibility ErrorVisibility
    {
        get
        {
            return this._errorVisibility;
        }
        set
        {
            this._errorVisibility = value;
            NotifyPropertyChanged(nameof(this.ErrorVisibility));
        }
    }

    private void CloseWindow()
    {
        Application.Current.Shutdown();
    }

    private void NotifyPropertyChanged(string propertyName)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    private void ResizeWindow(int contentsCount)
    {
        if (0 == contentsCount)
        {
            this.ErrorVisibility = Visibility.Visible;

            if (null != Application.Current.MainWindow)
            {
                Application.Current.MainWindow.Width = 300;
            }
        }
        else
        {
            this.ErrorVisibility = Visibility.Collapsed;
            if (contentsCount < 5)
            {
                if (null != Application.Current.MainWindow)
                {
                    // With 4 items the width is 60 + 720 + 60 = 840. At 5 or more items the width
                    // is left as it is.
                    Application.Current.MainWindow.Width = 60 + 180 * contentsCount + 60;
                }
            }
        }
    }
}
