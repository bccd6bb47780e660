// Stand-in for Prism 4 (Microsoft.Practices.Prism.Commands), which is not served: only the members the code calls.
// As in Prism 4, RaiseCanExecuteChanged raises CanExecuteChanged on the UI thread (see UiThread) from any thread.
using System;
using System.Windows.Input;

namespace Microsoft.Practices.Prism.Commands
{
    public class DelegateCommand<T> : ICommand
    {
        private readonly Action<T> m_Execute;
        private readonly Func<T, bool> m_CanExecute;

        public DelegateCommand(Action<T> execute) : this(execute, null)
        {
        }

        /// <summary>
        /// Neither delegate is checked here, so a null execute only fails when the command runs,
        /// whereas Prism 4 throws ArgumentNullException in the constructor.
        /// </summary>
        public DelegateCommand(Action<T> execute, Func<T, bool> canExecute)
        {
            m_Execute = execute;
            m_CanExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public void RaiseCanExecuteChanged()
        {
            EventHandler handler = CanExecuteChanged;
            if (handler != null)
                UiThread.Run(() => handler(this, EventArgs.Empty));
        }

        bool ICommand.CanExecute(object parameter)
        {
            return m_CanExecute == null || m_CanExecute(parameter == null ? default(T) : (T)parameter);
        }

        void ICommand.Execute(object parameter)
        {
            m_Execute(parameter == null ? default(T) : (T)parameter);
        }
    }

    public class DelegateCommand : DelegateCommand<object>
    {
        public DelegateCommand(Action execute) : this(execute, null)
        {
        }

        public DelegateCommand(Action execute, Func<bool> canExecute)
            : base(o => execute(), canExecute == null ? (Func<object, bool>)null : o => canExecute())
        {
        }
    }
}
