/*
 * An ICommand that ignores its parameter: Execute runs the stored action, and CanExecute asks the
 * optional predicate, answering true when there is none.
 */
using System;
using System.Windows.Input;

namespace DALRIZO.DataStudio.Utilities.Classes
{
    /// <summary>
    /// An ICommand that runs a delegate; without a canExecute delegate it can always execute.
    /// </summary>
    public class MyDelegateCommand : ICommand
    {
        private readonly Action m_Execute;
        private readonly Func<bool> m_CanExecute;

        public MyDelegateCommand(Action execute, Func<bool> canExecute = null)
        {
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }
            m_Execute = execute;
            m_CanExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return m_CanExecute == null || m_CanExecute();
        }

        public void Execute(object parameter)
        {
            m_Execute();
        }

        /// <summary>
        /// CanExecuteChanged is raised only here, so callers must call this when the predicate's
        /// answer may change. The handler is copied first so an unsubscribe between the null check
        /// and the call cannot leave it null.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            var handler = CanExecuteChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }
    }
}
