/*
 * Adapts delegates to WPF's ICommand. Execute passes the parameter to the stored action, and
 * CanExecute asks the optional predicate, returning true when none was given. CanExecuteChanged
 * fires only when RaiseCanExecuteChanged is called.
 */
using System;
using System.Windows.Input;

namespace ShewhartControlChart.ViewModels
{
    public class DelegateCommand : ICommand
    {
        private readonly Predicate<object> _canExecute;
        private readonly Action<object> _execute;

        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// With no predicate, CanExecute returns true for every parameter.
        /// </summary>
        public DelegateCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        public DelegateCommand(Action<object> execute, Predicate<object> canExecute)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public bool CanExecute(object parameter)
        {
            if (_canExecute == null)
            {
                return true;
            }
            return _canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }

        public void RaiseCanExecuteChanged()
        {
            // The event is null when nothing has subscribed, so this check keeps the call from
            // throwing.
            if (CanExecuteChanged != null)
            {
                CanExecuteChanged(this, EventArgs.Empty);
            }
        }
    }
}
