/*
 * An ICommand built from two delegates that re-queries its executability whenever the observed
 * object reports any property change. Execute checks CanExecute first and throws instead of
 * running the action when it returns false.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;

namespace SYSlog.ViewModels
{
    public class NotificationCommand : ICommand
    {
        public delegate void CommandDelegate(object parameter);
        private CommandDelegate _action;

        public delegate bool CanExecuteDelegate(object parameter);
        private CanExecuteDelegate _canExecute;

        public event EventHandler CanExecuteChanged;
        public NotificationCommand(INotifyPropertyChanged inpc, CommandDelegate action, CanExecuteDelegate canExecute)
        {
            this._action = action;
            this._canExecute = canExecute;
            // The subscription gives the observed object a reference to this command for as long
            // as the subscription exists.
            inpc.PropertyChanged += this.ObservedObjectPropertyChanged;
        }

        private void ObservedObjectPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Copied to a local so that a handler removed between the check and the call cannot
            // cause a null invocation.
            var ev = CanExecuteChanged;
            if (ev != null)
                ev(this, new EventArgs());
        }

        public bool CanExecute(object parameter)
        {
            return _canExecute(parameter);
        }

        public void Execute(object parameter)
        {  
            if (!this.CanExecute(parameter))
                throw new InvalidOperationException("CanExecute is false for passed parameter");
            _action(parameter);

        } 
    }
}
