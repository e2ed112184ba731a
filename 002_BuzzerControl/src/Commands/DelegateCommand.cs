/*
 * Wraps a parameterless action as a WPF command that is always executable. The command parameter
 * is ignored, and CanExecuteChanged fires only when OnCanExecuteChanged is called.
 */
namespace BuzzerControl.Commands;

using System;
using System.Windows.Input;

public sealed class DelegateCommand : ICommand
{
    private Action _action;

    public DelegateCommand(Action action)
    {
        _action = action;
    }

    public event EventHandler CanExecuteChanged;

    public void OnCanExecuteChanged()
    {
        CanExecuteChanged?.Invoke(this, new EventArgs());
    }

    public bool CanExecute(object parameter)
    {
        return true;
    }

    public void Execute(object parameter)
    {
        _action.Invoke();
    }
}
