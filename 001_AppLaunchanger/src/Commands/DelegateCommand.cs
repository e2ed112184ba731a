using System;
using System.Windows.Input;

namespace AppLaunchanger.Commands
{
    /// <summary>
    /// Command that runs a parameterless Action. The command parameter is ignored, and CanExecute
    /// always returns true.
    /// </summary>
    public sealed class DelegateCommand : ICommand
    {
        /// <summary>
        /// Actionインスタンス
        /// </summary>
        private Action _action = null;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="action">Actionインスタンス</param>
        public DelegateCommand(Action action)
        {
            this._action = action;
        }
        /// <summary>
        /// CanExecuteChangedイベント
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        ///  CanExecuteChangedイベントを発行します
        /// </summary>
        public void OnCanExecuteChanged()
        {
            // Nothing here raises this event automatically. Callers must call this method
            // themselves to make bound controls re-query CanExecute.
            this.CanExecuteChanged?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// 実行可能かどうかを返します
        /// </summary>
        /// <param name="parameter">パラメータ</param>
        /// <returns>実行可能かどうか</returns>
        public bool CanExecute(object parameter)
        {
            return true;
        }
        /// <summary>
        /// 実行するAction
        /// </summary>
        /// <param name="parameter">パラメータ</param>
        public void Execute(object parameter)
        {
            // A null action given to the constructor fails here, at execution time, not at
            // construction.
            this._action.Invoke();
        }
    }
}
