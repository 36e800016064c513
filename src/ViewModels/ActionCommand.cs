/*
 * Wraps a delegate as an ICommand that always reports itself executable; Execute passes the
 * command parameter straight to the delegate given at construction.
 */
using System;
using System.Windows.Input;

namespace SYSlog.ViewModels
{
    public class ActionCommand : ICommand
    {
        Action<object> _action;

        public ActionCommand(Action<object> action)
        {
            _action = action;
        }

        #region ICommand Members

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _action.Invoke(parameter);
        }

        #endregion
    }
}
