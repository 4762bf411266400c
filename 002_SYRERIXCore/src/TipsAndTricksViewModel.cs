/*
 * Tips and tricks view model that closes the window passed to its constructor and opens a help
 * link through the shell. It also exposes a caption height for bindings.
 */
using System.Windows.Input;

namespace SYRERIX.Core
{
    public class TipsAndTricksViewModel : BaseViewModel
    {
        System.Windows.Window mWindow;
        ICommand closeCommand;
        public ICommand CloseCommand
        {
            get => closeCommand;
            set
            {
                if (Equals(closeCommand, value)) return;
                closeCommand = value;
                OnPropertyChanged(nameof(CloseCommand));
            }
        }
        /// <summary>
        /// Starts at 40 and notifies bindings when it changes.
        /// </summary>
        double captionHeight = 40;
        public double CaptionHeight
        {
            get => captionHeight;
            set
            {
                if (captionHeight == value) return;
                captionHeight = value;
                OnPropertyChanged(nameof(CaptionHeight));
            }
        }
        public TipsAndTricksViewModel(System.Windows.Window window)
        {
            mWindow = window;
            // The command captures mWindow, so it closes whichever window was given at
            // construction.
            CloseCommand = new RelayCommand(() => mWindow.Close());
        }

        RelayParameterizedCommand openHelpLink;
        public ICommand OpenHelpLink => openHelpLink ?? (openHelpLink = new RelayParameterizedCommand((commandParameter) => PerformOpenHelpLink(commandParameter)));
        void PerformOpenHelpLink(object commandParameter)
        {
            // The command parameter is ignored. The URL is handed to Process.Start, which opens it
            // with the system's registered handler.
            System.Diagnostics.Process.Start("https://assistant.example/help");
        }
    }
}
