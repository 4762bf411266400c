/*
 * Shared view-model plumbing: two ICommand wrappers around delegates, and a base class that raises
 * PropertyChanged and runs async work behind a boolean busy flag.
 */
namespace SYRERIX.Core
{
    using System;
    using System.ComponentModel;
    using System.Linq.Expressions;
    using System.Threading.Tasks;
    using System.Windows.Input;
    public class RelayParameterizedCommand : ICommand
    {
        private Action<object> mAction;

        public event EventHandler CanExecuteChanged;

        public RelayParameterizedCommand(Action<object> action)
        {
            mAction = action;
        }

        /// <summary>
        /// Always returns true, and CanExecuteChanged is never raised, so bound controls stay
        /// enabled. Busy handling is left to RunCommand.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            mAction.Invoke(parameter);
        }
    }
    public class RelayCommand : ICommand
    {
        private Action mAction;

        public event EventHandler CanExecuteChanged;

        public RelayCommand(Action action)
        {
            mAction = action;
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            mAction.Invoke();
        }
    }
    public class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Callers here pass nameof explicitly. Without an argument, the calling member's name is
        /// used.
        /// </summary>
        public void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// 把处理命令的相关过程集中到此方法中.
        /// </summary>
        /// <param name="loading">决定是否执行任务</param>
        /// <param name="action">执行的任务</param>
        protected async Task RunCommand(
            Expression<Func<bool>> loading,
            Func<Task> action)
        {
            // The flag is passed as an expression such as () => IsLoading, so one helper can read
            // and write whichever property the caller names. If the flag is already true, the
            // action is skipped and the returned task completes at once.
            if (loading.GetPropertyValue()) return;
            loading.SetPropertyValue(true);

            try
            {
                await action();
            }
            finally
            {
                // Reset in finally so that a throwing action does not leave the flag stuck at
                // true.
                loading.SetPropertyValue(false);
            }
        }
    }
}
