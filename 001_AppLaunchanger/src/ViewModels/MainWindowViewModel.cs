/*
 * Builds the window's mode and its tile list at startup from command-line switches and the
 * registry. The constructor reads -edit, -maximize, -minimize and -maximini; -edit needs
 * administrator rights or the application shuts down. Window style and state depend on whether
 * Explorer is the shell, and edit mode sets the border width and the read-only state of the title.
 * MakeListControl then fills ListModels with one tile per registry entry plus the function tiles.
 * The finalizer stores the last window state and, when running as administrator, sorts the
 * subkeys.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.ComponentModel;

using AppLaunchanger.Services;
using AppLaunchanger.Properties;
using AppLaunchanger.Interfaces;

namespace AppLaunchanger.ViewModels
{
    public sealed class MainWindowViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// The registry path whose subkeys are enumerated in MakeListControl, one per program tile.
        /// </summary>
        internal static string KeyCustom = Registry.KeyBase + @"custom\";

        /// <summary>
        /// One ListControl is shared by every tile; MakeListControl replaces it each time it runs.
        /// </summary>
        private ListControl control;
        private WindowState _windowState = WindowState.Normal;
        private WindowStyle _windowStyle;
        private int _borderEditableMain;
        private bool _isReadOnlyMain = false;
        private string _title;
        /// <summary>
        /// Set only by the -maximini switch; MainWindow reads it to maximize the window when it is
        /// restored from minimized.
        /// </summary>
        public bool IsMaximiniMode = false;

        /// <summary>
        /// The collection order is the display order; ListControl.AddApplication inserts relative
        /// to the end of this list.
        /// </summary>
        public ObservableCollection<ListModelViewModel> ListModels { get; set; } = new ObservableCollection<ListModelViewModel>();

        public MainWindowViewModel()
        {
            // The first element is the program path, which matches none of the switches; switches
            // can be combined.
            string[] args = Environment.GetCommandLineArgs();
            bool isEditMode = false;
            bool isMaximaize = false;
            bool isMinimize = false;
            bool isMaximini = false;

            // Serach for mode strings in argument.
            foreach (string arg in args)
            {
                // EditMode ?
                if (arg == "-edit")
                {
                    // Run as administrator.
                    if (!Services.RestartManage.IsAdministrator())
                    {
                        MessageBox.Show("Run as administrator!", "Launcher");
                        Application.Current.Shutdown();
                        // Shutdown does not stop this constructor, so the return keeps it from
                        // building the window state and the list.
                        return;
                    }

                    isEditMode = true;
                }

                // MaximizeMode ?
                if (arg == "-maximize")
                {
                    isMaximaize = true;
                }

                // MinimizeMode ?
                if (arg == "-minimize")
                {
                    isMinimize = true;
                }

                // MaximiniMode ?
                if (arg == "-maximini")
                {
                    isMaximini = true;
                    IsMaximiniMode = true;
                }
            }

            // Window style.
            if (Shell.IsExplorerShell())
            {
                WindowStyle = WindowStyle.SingleBorderWindow;

                // Precedence among the switches: maximize, then minimize, then maximini; with none
                // of them the saved state is used.
                if (isMaximaize)
                {
                    WindowState = WindowState.Maximized;
                }
                else if (isMinimize)
                {
                    WindowState = WindowState.Minimized;
                }
                else if (isMaximini)
                {
                    // Maximini starts minimized, and MainWindow maximizes the window when it is
                    // next restored.
                    WindowState = WindowState.Minimized;
                }
                else
                {
                    WindowState = LoadWindowState();
                }
            }
            else
            {
                // When Explorer is not the shell, the window is always borderless and maximized,
                // and the state switches are ignored.
                WindowStyle = WindowStyle.None;
                WindowState = WindowState.Maximized;
            }

            // Border width and edit enable.
            if (isEditMode)
            {
                // Edit mode shows a 2-wide border and makes the title editable; normal mode hides
                // the border and makes it read-only.
                BorderEditableMain = 2;
                IsReadOnlyMain = false;
            }
            else
            {
                BorderEditableMain = 0;
                IsReadOnlyMain = true;
            }

            // Create controls.
            Title = Registry.GetTitle();
            // The edit flag is passed on so that every tile is built in the same mode as the
            // window.
            MakeListControl(isEditMode);
        }

        /// <summary>
        /// Runs on the finalizer thread whenever the object is collected, so the state is saved and
        /// the subkeys sorted then.
        /// </summary>
        ~MainWindowViewModel()
        {
            SaveWindowState();

            if (Services.RestartManage.IsAdministrator())
            {
                Registry.SortSubKey();
            }
        }

        #region PropertyChanged (8)

        public event PropertyChangedEventHandler PropertyChanged;



        public int BorderEditableMain
        {
            get { return _borderEditableMain; }
            set
            {
                _borderEditableMain = value;
                NotifyPropertyChanged("BorderEditableMain");
            }
        }
        public ICommand ClickTitle { get; }
        public bool IsReadOnlyMain
        {
            get { return _isReadOnlyMain; }
            set
            {
                _isReadOnlyMain = value;
                NotifyPropertyChanged("IsReadOnlyMain");
            }
        }

        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                // ChangeTitle writes only when the value differs from the stored title, so loading
                // the title in the constructor does not write it back.
                ChangeTitle(value);
                NotifyPropertyChanged("Title");
            }
        }

        public WindowState WindowState
        {
            get { return _windowState; }
            set
            {
                _windowState = value;
                NotifyPropertyChanged("WindowState");
            }
        }

        public WindowStyle WindowStyle
        {
            get { return _windowStyle; }
            set
            {
                _windowStyle = value;
                NotifyPropertyChanged("WindowStyle");
            }
        }
        #endregion  PropertyChanged

        #region Private Method (5)

        // Create controls for address list.
        public void MakeListControl(bool isEditMode)
        {
            // Make Control.
            control = new ListControl(this);

            // Stays null when the custom key is missing; in that case no program tiles are made
            // and only the function tiles are added.
            string[] subKeyNames = null;
            // Serch application key.
            Microsoft.Win32.RegistryKey rkBase = Microsoft.Win32.RegistryKey.OpenBaseKey(
                Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64);
            // The key is opened from the 64-bit view of HKLM whatever the process bitness, so
            // KeyCustom is looked up in that view.
            Microsoft.Win32.RegistryKey rkCustom = rkBase.OpenSubKey(MainWindowViewModel.KeyCustom);
            if (rkCustom != null)
            {
                // The order returned by GetSubKeyNames becomes the tile order.
                subKeyNames = rkCustom.GetSubKeyNames();
                rkCustom.Close();
                rkBase.Close();

                // Make control for application key.
                foreach (string subKeyName in subKeyNames)
                {
                    IListModel listModel = control.GetListModel(subKeyName, isEditMode);
                    // A null model ends the loop, so no entries after it get tiles.
                    if (listModel == null ) break;
                    ListModelViewModel listModelViewModel = new ListModelViewModel(listModel, control);
                    ListModels.Add(listModelViewModel);
                }
            }

            // Edit mode appends Add, Reset and Exit last, in that order, which is the three-item
            // tail ListControl.AddApplication counts on; normal mode appends only the Edit button.
            if (isEditMode)
            {
                // Add control.
                ListModelViewModel listModelViewModelAppAdd = new ListModelViewModel(control.GetListModel(
                    Definitions.FunctionName.FunctionAddApp, isEditMode), control);
                ListModels.Add(listModelViewModelAppAdd);
                // Reset control.
                ListModelViewModel listModelViewModelReset = new ListModelViewModel(control.GetListModel(
                    Definitions.FunctionName.FunctionReset, isEditMode), control);
                ListModels.Add(listModelViewModelReset);
                // Exit control.
                ListModelViewModel listModelViewModelExit = new ListModelViewModel(control.GetListModel(
                    Definitions.FunctionName.FunctionExit, isEditMode), control);
                ListModels.Add(listModelViewModelExit);

            }
            else
            {
                // Configuration control.
                ListModelViewModel listModelViewModelEdit = new ListModelViewModel(control.GetListModel(
                    Definitions.FunctionName.FunctionEdit, isEditMode), control);
                ListModels.Add(listModelViewModelEdit);
            }
        }

        // Register title if it changed.
        private void ChangeTitle(string title)
        {
            // Confirm change of title.
            if (Registry.GetTitle() != title)
            {
                // Register.
                Registry.SetTitle(this.Title);
            }
        }
        
        /// <summary>
        /// Reload reads the settings from storage again before the saved window state is returned.
        /// </summary>
        private static WindowState LoadWindowState()
        {
            Settings.Default.Reload();
            return Settings.Default.WindowState;
        }

        private void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private void SaveWindowState()
        {
            // A minimized window is saved as Normal, so the next plain start is not minimized;
            // Maximized and Normal are saved as they are.
            Settings.Default.WindowState = (WindowState == WindowState.Minimized) ?
                WindowState.Normal : WindowState;

            // Save writes the settings to storage, where LoadWindowState reads them on the next
            // start.
            Settings.Default.Save();
        }

        #endregion Private Method
    }

}
