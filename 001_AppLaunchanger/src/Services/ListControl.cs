/*
 * Carries out the tile actions for the main view model. Each action asks for a file or a
 * confirmation, writes the result through Registry, and then edits _vm.ListModels so the bound
 * view follows. GetListModel is the one builder of tile state used here and by
 * MainWindowViewModel. It reads name, path and image for a registry entry, gives the four function
 * buttons their built-in caption and icon, and derives border width and edit-control visibility
 * from the mode. Reset does not rebuild the list in place; it hands over to RestartManage in edit
 * mode.
 */
using System;
using System.IO;
using System.Windows;
using System.Diagnostics;
using System.Windows.Media.Imaging;
using System.Windows.Interop;

using AppLaunchanger.Models;
using AppLaunchanger.Interfaces;
using AppLaunchanger.ViewModels;

namespace AppLaunchanger.Services
{
    public sealed class ListControl : IListControl
    {
        /// <summary>
        /// The view model whose ListModels collection is changed here; every tile built by this
        /// class also gets this instance as its IListControl.
        /// </summary>
        private MainWindowViewModel _vm;

        public ListControl(MainWindowViewModel vm)
        {
            _vm = vm;
        }

        /// <summary>
        /// Adds a new tile in edit mode. The new tile goes to index Count - 3, in front of the Add,
        /// Reset and Exit tiles that MakeListControl appends last in edit mode; with 5 program
        /// tiles the list holds 8 items, so the new tile lands at index 5.
        /// </summary>
        public void AddApplication()
        {
            // The subkey name is fetched before the dialog and is only used if a file is picked
            // and the user answers Yes.
            string subKeyName = Registry.GetNextSubKey();
            // A null old path opens the dialog with no preset file or folder; a null result means
            // the dialog was cancelled.
            string optPath = SelectApplication(null);

            // Cancel.
            if (optPath == null) return;

            // Confirm.
            if (MessageBox.Show(optPath + Properties.Resources.ConfirmExeRegister, "Launcher",
                MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
            {
                return;
            }

            // Register.
            Registry.SetApplication(subKeyName, optPath);

            // Create control and add.
            _vm.ListModels.Insert(_vm.ListModels.Count - 3,
                new ListModelViewModel(GetListModel(subKeyName, true), this));
        }

        /// <summary>
        /// Swaps the program of an existing tile. After confirmation the new path is written under
        /// the same subkey, and the tile is replaced by a freshly built one, so its name, image and
        /// path are read back from the registry.
        /// </summary>
        public void ChangeApplication( string subKeyName, string applicationPath, ListModelViewModel listModelViewModel )
        {
            // Passing the current path opens the dialog in that program's folder with its name
            // filled in.
            string optPath = SelectApplication(applicationPath);

            // Cancel.
            if (optPath == null) return;

            // Confirm.
            if (MessageBox.Show(optPath + Properties.Resources.ConfirmExeRegister, "Launcher",
                MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
            {
                return;
            }

            // Register.
            Registry.SetApplication(subKeyName, optPath);

            // Create control and add.
            int index = _vm.ListModels.IndexOf(listModelViewModel);
            // The index is taken before removal, so inserting at the same index puts the new tile
            // where the old one was; the tile must be in the list, because IndexOf gives -1
            // otherwise and Insert(-1) throws ArgumentOutOfRangeException.
            _vm.ListModels.Remove(listModelViewModel);
            _vm.ListModels.Insert(index,
                new ListModelViewModel(GetListModel(subKeyName, true), this));
        }

        /// <summary>
        /// Only the registry is written here; the tile's in-memory name has already been set by the
        /// ListModelViewModel setter that calls this.
        /// </summary>
        public void ChangeApplicationName(string subKeyName, string applicationName)
        {
            Registry.SetApplicationName(subKeyName, applicationName);
        }

        /// <summary>
        /// The prompt shows the stored name, which is read before the subkey is deleted; the tile
        /// is removed from the collection only after the registry delete.
        /// </summary>
        public void DeleteApplication( string subKeyName, ListModelViewModel listModelViewModel )
        {
            // Confirm.
            if (MessageBox.Show(string.Format(System.Globalization.CultureInfo.CurrentCulture,
                Properties.Resources.ConfirmExeDelete, Registry.GetApplicationName(subKeyName)), "Launcher",
                MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
            {
                return;
            }

            // Delete and re-arrange.
            Registry.DeleteSubKey(subKeyName);

            // Delete control.
            _vm.ListModels.Remove(listModelViewModel);
        }

        /// <summary>
        /// For the four function names the caption is the name itself, the icon is a packaged
        /// image, the border is 0 and the edit controls are collapsed. For any other subkey the
        /// name, path and image come from the registry, and in edit mode the tile gets border 2 and
        /// visible edit controls.
        /// </summary>
        public IListModel GetListModel(string subKeyName, bool isEditMode)
        {
            // ListModelViewModel reads IsNormalMode to choose which commands a tile gets.
            bool isNormalMode = !isEditMode;
            int borderWidth = GetBorderWidth(subKeyName, isEditMode);
            string applicationName = GetName(subKeyName);
            string applicationPath = Registry.GetApplicationPath(subKeyName);
            // The path read just above is the icon source when the registry names no existing
            // custom image file.
            BitmapSource applicationImage = GetBitmapImage(subKeyName, applicationPath);
            Visibility visibilityEditMode = GetVisibility(subKeyName, isEditMode);

            return new ListModel(
                new ApplicationInfo(applicationImage, applicationName, applicationPath),
                borderWidth, isNormalMode, subKeyName, visibilityEditMode);
        }

        /// <summary>
        /// After confirmation the stored entries are reset in the registry and
        /// RestartManage.RunAsEditMode is called; ListModels is not changed here.
        /// </summary>
        public void ResetApplication()
        {
            // Confirm.
            if (MessageBox.Show(Properties.Resources.ConfirmExeReset, "Launcher",
                MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
            {
                return;
            }

            // Reset.
            Registry.ResetApplications();

            // Restart.
            RestartManage.RunAsEditMode();
        }

        /// <summary>
        /// A missing file and a failed launch each show their own message with the stored,
        /// unexpanded path; no exception leaves this method.
        /// </summary>
        public void RunApplication(string applicationPath)
        {
            try
            {
                // Environment variables such as %ProgramFiles% in the stored path are expanded
                // before the existence check and the launch.
                string expandedPath = System.Environment.ExpandEnvironmentVariables(applicationPath);

                // Confirm file existence.
                if (!System.IO.File.Exists(expandedPath))
                {
                    MessageBox.Show(string.Format(System.Globalization.CultureInfo.CurrentCulture,
                        Properties.Resources.ErrorNotFound, applicationPath), "Error",
                        MessageBoxButton.OK, MessageBoxImage.Hand);

                    return;
                }

                // Launch.
                using (Process process = new Process())
                {
                    // Only the file name is set, so the program starts with no arguments.
                    process.StartInfo.FileName = expandedPath;
                    // The Process object is disposed right after Start; that frees only this
                    // object's handle, not the started program.
                    process.Start();
                }
            }
            catch // All exceptions.
            {
                // Error.
                MessageBox.Show(string.Format(System.Globalization.CultureInfo.CurrentCulture,
                    Properties.Resources.ErrorLaunchFailed, applicationPath), "Error",
                    MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        #region Private Methods (8)


        #region General (6)

        /// <summary>
        /// Maps the four function names to packaged images; any other subkey goes to
        /// GetImageFromRegistry, which can return null.
        /// </summary>
        private static BitmapSource GetBitmapImage(string subKeyName, string applicationPath)
        {
            BitmapSource result = null;

            if (subKeyName == Definitions.FunctionName.FunctionReset)
            {
                // Reset icon.
                result = MakeBitmapImage(@"Resources/Images/Reset.png");
            }
            else if (subKeyName == Definitions.FunctionName.FunctionAddApp)
            {
                // Add icon.
                result = MakeBitmapImage(@"Resources/Images/AddApplication.png");
            }
            else if (subKeyName == Definitions.FunctionName.FunctionEdit)
            {
                // Edit icon.
                result = MakeBitmapImage(@"Resources/Images/Configuration.png");
            }
            else if (subKeyName == Definitions.FunctionName.FunctionExit)
            {
                // Exit icon.
                result = MakeBitmapImage(@"Resources/Images/Escape.png");
            }
            else
            {
                // Image in Registry.
                result = GetImageFromRegistry(subKeyName, applicationPath);
            }

            return result;
        }

        /// <summary>
        /// Preference order: the custom image file named in the registry, then the icon of the
        /// program file, else null. Either path that does not exist as a file is skipped.
        /// </summary>
        private static BitmapSource GetImageFromRegistry(string subKeyName, string applicationPath)
        {
            BitmapSource result = null;
            string imagePath = Registry.GetApplicationImage(subKeyName);
            // Environment variables in the stored path are expanded, as RunApplication does.
            applicationPath = Environment.ExpandEnvironmentVariables(applicationPath);

            // Confirm file existence.
            if (File.Exists(imagePath))
            {
                // Create image form png file in custom image file.
                // OnLoad reads the whole image at once, so the file is closed and not left locked.
                using (var stream = new System.IO.FileStream(imagePath,
                    FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    // Only the first frame is kept; PreservePixelFormat keeps the file's own pixel
                    // format instead of converting it.
                    result = new PngBitmapDecoder(stream,
                        BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.OnLoad).Frames[0];
                }
            }
            else if (File.Exists(applicationPath))
            {
                // Create applicaion icon. The bitmap is a copy, so the icon handle is released.
                using (var icon = System.Drawing.Icon.ExtractAssociatedIcon(applicationPath))
                {
                    // ExtractAssociatedIcon gives the icon Windows shows for the file;
                    // Int32Rect.Empty takes the whole icon and FromEmptyOptions keeps its own
                    // size.
                    result = Imaging.CreateBitmapSourceFromHIcon(
                        icon.Handle,
                        Int32Rect.Empty,
                        BitmapSizeOptions.FromEmptyOptions());
                }
            }

            return result;
        }

        // Make internal image from regurce file.
        private static BitmapImage MakeBitmapImage(string resourcePath)
        {
            var bitmapImage = new BitmapImage();
            // UriSource may only be set between BeginInit and EndInit; the image is loaded from
            // that URI once EndInit runs.
            bitmapImage.BeginInit();
            bitmapImage.UriSource = new Uri(resourcePath, UriKind.RelativeOrAbsolute);
            bitmapImage.EndInit();

            return bitmapImage;
        }


        /// <summary>
        /// Gives 2 only to program tiles in edit mode; function buttons get 0 in every mode, and
        /// every tile gets 0 in normal mode.
        /// </summary>
        private static int GetBorderWidth(string subKeyName, bool isEditMode)
        {
            int result = 0;  // Normal.
	        
            // Reset or AddApp or Configuration botton.
            if (CheckSubKeyName(subKeyName))
            {
                result = 0;
            }
            // Other controls and editmode.
            else if (isEditMode)
            {
                result = 2;
            }
    
            return result;
        }

        /// <summary>
        /// True only for the four function names, which GetBorderWidth, GetName and GetVisibility
        /// handle apart from registry entries.
        /// </summary>
        private static bool CheckSubKeyName(string subKeyName)
        {
            return subKeyName == Definitions.FunctionName.FunctionAddApp ||
                   subKeyName == Definitions.FunctionName.FunctionReset ||
                   subKeyName == Definitions.FunctionName.FunctionEdit ||
                   subKeyName == Definitions.FunctionName.FunctionExit;
        }

        /// <summary>
        /// A function button's caption is its subkey name itself, so those names are never looked
        /// up in the registry.
        /// </summary>
        private static string GetName(string subKeyName)
        {
            // Reset or AddApp or Configuration botton.
            if (CheckSubKeyName(subKeyName))
            {
                return subKeyName;
            }

            // Other controls.
            return Registry.GetApplicationName(subKeyName);
        }

        /// <summary>
        /// Same rule as GetBorderWidth: the edit controls are visible only for program tiles in
        /// edit mode.
        /// </summary>
        private static Visibility GetVisibility(string subKeyName, bool isEditMode)
        {
            Visibility result = Visibility.Collapsed;

            // Reset or AddApp or Configuration botton.
            if (CheckSubKeyName(subKeyName))
            {
                result = Visibility.Collapsed;
            }
            // Other controls and editmode.
            else if (isEditMode)
            {
                result = Visibility.Visible;
            }

            return result;
        }



        #endregion General


        #region Others (2)

        // Common dialog for selecting application.
        private static string SelectApplication(string oldPath)
        {
            // Stays null unless the user confirms a file, which is how callers detect a cancel.
            string optPath = null;
            var openFileDialog = new Microsoft.Win32.OpenFileDialog();

            // Set initial file name and path.
            if (oldPath != null)
            {
                // Only the bare file name is preset; the folder is set separately as the starting
                // directory.
                openFileDialog.FileName = Path.GetFileNameWithoutExtension(oldPath);
                openFileDialog.InitialDirectory = Path.GetDirectoryName(oldPath);
            }

            // Set filter for file extension and default file extension 
            openFileDialog.Filter = Properties.Resources.OpenFileFilter;
            // FilterIndex counts from 1, so this selects the first pair in the OpenFileFilter
            // resource.
            openFileDialog.FilterIndex = 1;

            // Set dialog title.
            openFileDialog.Title = Properties.Resources.OpenFileTitle;

            // Get real path of lnk file.
            openFileDialog.DereferenceLinks = false;

            // Remember working directory.
            openFileDialog.RestoreDirectory = true;

            // Take resut of dialog.
            if (openFileDialog.ShowDialog() == true)
            {
                // ShowDialog returns a nullable bool; only true means a file was chosen.
                optPath = openFileDialog.FileName;
            }

            return optPath;
        }

        #endregion Others

        #endregion Private Methods


    }
}
