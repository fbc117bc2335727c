// Stand-in for MvvmCross's commands and MvxObservableCollection (MvvmCross.Core.ViewModels).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace MvvmCross.Core.ViewModels
{
    /// <summary>
    /// Neither this interface nor these commands have RaiseCanExecuteChanged, and CanExecuteChanged
    /// is never raised, unlike MvvmCross, whose commands use that method to make bound views
    /// requery CanExecute.
    /// </summary>
    public interface IMvxCommand : ICommand
    {
        void Execute();
    }

    public class MvxCommand<T> : IMvxCommand
    {
        private readonly Action<T> execute;
        private readonly Func<T, bool> canExecute;

        public MvxCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => canExecute == null || canExecute(parameter is T value ? value : default(T));

        public void Execute(object parameter)
        {
            if (CanExecute(parameter))
            {
                execute(parameter is T value ? value : default(T));
            }
        }

        public void Execute() => Execute(null);
    }

    public class MvxCommand : MvxCommand<object>
    {
        public MvxCommand(Action execute, Func<bool> canExecute = null)
            : base(_ => execute(), canExecute == null ? (Func<object, bool>)null : _ => canExecute())
        {
        }
    }

    public class MvxObservableCollection<T> : ObservableCollection<T>
    {
        public MvxObservableCollection()
        {
        }

        public MvxObservableCollection(IEnumerable<T> items) : base(items)
        {
        }
    }
}
