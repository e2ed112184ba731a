using AppLaunchanger.ViewModels;

namespace AppLaunchanger.Interfaces
{
    // インターフェース
    /// <summary>
    /// Operations the view model calls to change, launch or reset the application list. Each
    /// subKeyName names a registry entry subkey as used by Registry. ResetApplication restores the
    /// factory set. GetListModel builds a display item for one entry, with isEditMode selecting how
    /// it is shown.
    /// Contract the tile view models call back into, so that registry writes, dialogs and list
    /// edits stay out of the view model.
    /// </summary>
    public interface IListControl
    {
        /// <summary>
        /// アプリケーションの追加
        /// </summary>
        void AddApplication();
        /// <summary>
        /// アプリケーションの変更
        /// </summary>
        /// <param name="subKeyName">レジストリ サブキー名</param>
        /// <param name="applicationPath">アプリケーションのパス</param>
        /// <param name="listModelViewModel">ListModelViewModelインスタンス</param>
        void ChangeApplication( string subKeyName, string applicationPath, ListModelViewModel listModelViewModel );
        /// <summary>
        /// アプリケーション名称を変更します
        /// </summary>
        /// <param name="subKeyName">レジストリ サブキー名</param>
        /// <param name="applicationName">アプリケーション名称</param>
        void ChangeApplicationName( string subKeyName, string applicationName );
        /// <summary>
        /// アプリケーションの削除
        /// </summary>
        /// <param name="subKeyName">レジストリ サブキー名</param>
        /// <param name="listModelViewModel">ListModelViewModelインスタンス</param>
        void DeleteApplication( string subKeyName, ListModelViewModel listModelViewModel );
        /// <summary>
        /// IListModelインスタンス取得
        /// </summary>
        /// <param name="subKeyName">レジストリ サブキー名</param>
        /// <param name="isEditMode">編集モードフラグ</param>
        /// <returns>IListModelインスタンス</returns>
        IListModel GetListModel(string subKeyName, bool isEditMode);
        /// <summary>
        /// アプリケーション一覧の初期化
        /// </summary>
        void ResetApplication();
        /// <summary>
        /// アプリケーションの実行
        /// </summary>
        /// <param name="applicationPath">アプリケーションのパス</param>
        void RunApplication(string applicationPath);
    }
}
