/*
 * Wraps one IListModel for binding and turns clicks on a tile into IListControl calls. The
 * constructor fixes the commands once, from the mode and the subkey name. In normal mode a tile
 * runs its program, or the Edit button restarts into edit mode. In edit mode the function buttons
 * get their actions, program tiles get a change-program command, and a delete command is set.
 * Property setters write through to the model and raise PropertyChanged; only ApplicationName also
 * writes to the registry.
 */
using System.Windows;
using System.Windows.Input;
using System.ComponentModel;
using System.Windows.Media.Imaging;

using AppLaunchanger.Commands;
using AppLaunchanger.Interfaces;

namespace AppLaunchanger.ViewModels
{
    public sealed class ListModelViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// The shared ListControl that performs the registry writes, dialogs and list edits for
        /// this tile.
        /// </summary>
        private IListControl _listControl;
        /// <summary>
        /// Holds all the tile's data; the properties below keep no copies of their own.
        /// </summary>
        private IListModel _listModel;

        public ListModelViewModel(IListModel listModel, IListControl listControl)
        {
            _listModel = listModel;
            _listControl = listControl;

            // Commands are chosen only here, so changing IsNormalMode or SubKeyName later does not
            // swap them.
            if (listModel.IsNormalMode)
            {
                // EDIT botton.
                if (listModel.SubKeyName == Definitions.FunctionName.FunctionEdit)
                {
                    // The Edit button calls RestartManage directly instead of going through
                    // IListControl.
                    ClickImage = new DelegateCommand(Services.RestartManage.RunAsEditMode);
                }
                // General applications.
                else
                {
                    ClickImage = new DelegateCommand(RunApplication);
                }
            }
            else
            {
                // Reset botton.
                if (listModel.SubKeyName == Definitions.FunctionName.FunctionReset)
                {
                    ClickImage = new DelegateCommand(ResetApplication);
                }
                // Exit botton.
                else if (listModel.SubKeyName == Definitions.FunctionName.FunctionExit)
                {
                    // In edit mode the Exit button restarts into normal mode.
                    ClickImage = new DelegateCommand(Services.RestartManage.RunAsNormalMode);
                }
                // Add botton.
                else if (listModel.SubKeyName == Definitions.FunctionName.FunctionAddApp)
                {
                    ClickImage = new DelegateCommand(AddApplication);
                }
                // General applications.
                else
                {
                    ClickImage = new DelegateCommand(RegisterApplication);
                }

                // ClickDelete is set only in edit mode, for function tiles too; in normal mode it
                // stays null.
                ClickDelete = new DelegateCommand(DeleteApplication);
            }

        }

        private void AddApplication()
        {
            _listControl.AddApplication();
        }

        private void DeleteApplication()
        {
            // The tile passes itself so that ListControl can remove it from ListModels after
            // deleting the registry entry.
            _listControl.DeleteApplication(SubKeyName, this);
        }

        private void RegisterApplication()
        {
            // After a confirmed change ListControl puts a new instance in this tile's place, so
            // this object is no longer in the list.
            _listControl.ChangeApplication(SubKeyName, ApplicationPath, this);
        }

        private void ResetApplication()
        {
            _listControl.ResetApplication();
        }

        private void RunApplication()
        {
            // The stored path is passed as is; ListControl expands environment variables in it
            // before launching.
            _listControl.RunApplication(ApplicationPath);
        }

        #region PropertyChanged (9)

        public event PropertyChangedEventHandler PropertyChanged;



        public BitmapSource ApplicationImage
        {
            get { return _listModel.ApplicationImage; }
            set
            {
                _listModel.ApplicationImage = value;
                NotifyPropertyChanged("ApplicationImage");
            }
        }
        /// <summary>
        /// Each assignment, including one from a binding, writes the name to the registry, whether
        /// or not it differs from the old one.
        /// </summary>
        public string ApplicationName
        {
            get { return _listModel.ApplicationName; }
            set
            {
                _listModel.ApplicationName = value;

                // Register.
                _listControl.ChangeApplicationName(SubKeyName, value);

                NotifyPropertyChanged("ApplicationName");
            }
        }
        public string ApplicationPath
        {
            get { return _listModel.ApplicationPath; }
            set
            {
                _listModel.ApplicationPath = value;
                NotifyPropertyChanged("ApplicationPath");
            }
        }
        public int BorderEditable
        {
            get { return _listModel.BorderEditable; }
            set
            {
                _listModel.BorderEditable = value;
                NotifyPropertyChanged("BorderEditable");
            }
        }
        public ICommand ClickDelete { get; }
        public ICommand ClickImage { get; }
        public ICommand ClickName { get; }
        public bool IsNormalMode
        {
            get { return _listModel.IsNormalMode; }
            set
            {
                _listModel.IsNormalMode = value;
                NotifyPropertyChanged("IsNormalMode");
            }
        }
        public string SubKeyName
        {
            get { return _listModel.SubKeyName; }
            set
            {
                _listModel.SubKeyName = value;
                NotifyPropertyChanged("SubKeyName");
            }
        }
        public Visibility VisibilityEditMode
        {
            get { return _listModel.VisibilityEditMode; }
            set
            {
                _listModel.VisibilityEditMode = value;
                NotifyPropertyChanged("VisibilityEditMode");
            }
        }

        /// <summary>
        /// Raises PropertyChanged only when a handler is attached; with no handler attached it does
        /// nothing.
        /// </summary>
        private void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion  PropertyChanged
    }

}
