/*
 * Adapts an Action<object> to ICommand: Execute hands its parameter straight to the delegate, and
 * nothing ever disables the command.
 */
using System;
using System.Windows.Input;

namespace Ixtelin.Synapse3.ViewModelCommon
{
    /// <summary>
    /// Command that runs an action with the command's parameter; it can always execute.
    /// </summary>
    public class RelayCommand : ICommand
    {
        #region Members
        private readonly Action<object> execute;
        #endregion

        #region Constructor
        public RelayCommand(Action<object> execute)
        {
            this.execute = execute;
        }
        #endregion

        #region ICommand
        /// <summary>
        /// Empty accessors drop every handler; CanExecute never changes, so there is nothing to
        /// raise.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            execute(parameter);
        }
        #endregion
    }
}
