/*
 * ICommand that hands Execute and CanExecute to the delegates given to its constructor, so
 * bindings can call view-model code.
 */
using System;
using System.Windows.Input;

namespace GraphOfSystemDependencies.MVVM
{
    public class RelayCommand : ICommand
    {
        private Action<object> execute;
        private Func<object, bool> canExecute;

        public event EventHandler CanExecuteChanged
        {
            // Subscribers are attached to CommandManager.RequerySuggested, so WPF re-checks
            // CanExecute whenever it suggests a requery.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public RelayCommand(Action<object> execute, Func<object, bool> canExecute = null)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public bool CanExecute(object parameter)
        {
            // Without a predicate the command can always run.
            return this.canExecute == null || this.canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            this.execute(parameter);
        }
    }
}
