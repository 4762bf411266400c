/*
 * Holds the media source for a player window and a command that closes that window. The creator
 * must assign SelfWindow; until then CloseCommand does nothing because of the null-conditional
 * call. Src and SelfWindow raise change notifications only when the value actually differs, and
 * Src is compared ordinally.
 */
using System;
using System.Windows.Input;

namespace SYRERIX.Core
{
    using Window = System.Windows.Window;
    public class MediaPlayerViewModel : BaseViewModel
    {
        #region Binding

        private Window _selfWindow = null;
        public Window SelfWindow
        {
            get => _selfWindow;
            set
            {
                bool changed = !object.Equals(this._selfWindow, value);
                if (!changed)
                {
                    return;
                }
                this._selfWindow = value;
                this.OnPropertyChanged("SelfWindow");
            }
        }

        private ICommand _closeCmd = null;
        public ICommand CloseCommand
        {
            get => _closeCmd;
            set
            {
                bool changed = !object.Equals(this._closeCmd, value);
                if (!changed)
                {
                    return;
                }
                this._closeCmd = value;
                this.OnPropertyChanged("CloseCommand");
            }
        }

        private string src;
        public string Src
        {
            get => src;
            set
            {
                bool changed = !string.Equals(src, value, StringComparison.Ordinal);
                if (!changed)
                {
                    return;
                }
                src = value;
                OnPropertyChanged(nameof(Src));
            }
        }

        #endregion

        #region C'tor

        public MediaPlayerViewModel()
        {
            // The lambda reads SelfWindow only when it runs, so assigning the window after
            // construction is enough.
            CloseCommand = new RelayCommand(() =>
            {
                this.SelfWindow?.Close();
            });
        }

        #endregion
    }
}
