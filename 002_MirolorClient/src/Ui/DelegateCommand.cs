/*
 * Minimal ICommand that forwards Execute and CanExecute to delegates given at construction.
 * CanExecuteChanged is raised only when InvokeCanExecuteChanged is called, so owners call it after
 * state changes.
 */
using System;
using System.Windows.Input;

namespace Mirolor.Client.Ui
{
    internal class DelegateCommand : ICommand
    {
        private readonly Action<object> _executeAction;
        private readonly Func<object, bool> _canExecuteAction;

        public DelegateCommand(Action<object> executeAction) : this(executeAction, null)
        {
        }

        public DelegateCommand(Action<object> executeAction, Func<object, bool> canExecuteAction)
        {
            _executeAction = executeAction;
            _canExecuteAction = canExecuteAction;
        }

        public void Execute(object parameter)
        {
            _executeAction(parameter);
        }

        public bool CanExecute(object parameter)
        {
            // Without a predicate the command is always executable.
            return _canExecuteAction?.Invoke(parameter) ?? true;
        }

        public event EventHandler CanExecuteChanged;

        public void InvokeCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
