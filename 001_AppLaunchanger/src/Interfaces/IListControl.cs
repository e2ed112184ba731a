using AppLaunchanger.ViewModels;

namespace AppLaunchanger.Interfaces
{
    // インターフェース
    public interface IListControl
    {
        /// <summary>
        /// Contract the tile view models call back into, so that registry writes, dialogs and list
        /// edits stay out of the view model.
        /// </summary>
        void AddApplication();
        void ChangeApplication( string subKeyName, string applicationPath, ListModelViewModel listModelViewModel );
        void ChangeApplicationName( string subKeyName, string applicationName );
        void DeleteApplication( string subKeyName, ListModelViewModel listModelViewModel );
        IListModel GetListModel(string subKeyName, bool isEditMode);
        void ResetApplication();
        void RunApplication(string applicationPath);
    }
}
