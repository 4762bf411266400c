/*
 * Adds audio playback on top of the paged resource list. OnPlayCommand makes the player passed
 * from the view the current one, after stopping the previous player, so at most one player is
 * tracked here. UnloadCommand or StopAllSounds release that player. This class's own Type starts
 * at Music and replaces the base property, so the base Fetch, Collect and InsertItem all work with
 * the audio type.
 */
using System.Windows.Input;
using SYRERIX.User;
using SYRERIX.Localization;

namespace SYRERIX.Core
{
    public class AudioViewModel : BaseResourcesViewModel
    {
        #region 数据定义

        private AudioPlayer _currentPlayer;
        private ResourceType _type = ResourceType.Music;
        private ICommand _onPlayCommand;
        private ICommand _unloadComand;
        private int _currentPage = 3;

        public AudioPlayer CurrentPlayer
        {
            get => _currentPlayer;
            set
            {
                if (Equals(_currentPlayer, value)) return;
                _currentPlayer = value;
                OnPropertyChanged(nameof(CurrentPlayer));
            }
        }

        /// <summary>
        /// Overrides the base Type with a separate backing field, so the base _type is not touched
        /// through this class. SearchPlaceHolder is notified as well because it is derived from
        /// Type.
        /// </summary>
        public override ResourceType Type
        {
            get => _type;
            set
            {
                if (_type == value) return;
                _type = value;
                OnPropertyChanged(nameof(SearchPlaceHolder));
                OnPropertyChanged(nameof(Type));
            }
        }

        public ICommand OnPlayCommand
        {
            get => _onPlayCommand;
            set
            {
                if (Equals(_onPlayCommand, value)) return;
                _onPlayCommand = value;
                OnPropertyChanged(nameof(OnPlayCommand));
            }
        }

        public ICommand UnloadCommand
        {
            get => _unloadComand;
            set
            {
                if (Equals(_unloadComand, value)) return;
                _unloadComand = value;
                OnPropertyChanged(nameof(UnloadCommand));
            }
        }

        public int CurrentPage
        {
            get => _currentPage;
            set
            {
                if (_currentPage == value) return;
                _currentPage = value;
                OnPropertyChanged(nameof(CurrentPage));
            }
        }
        #endregion

        public AudioViewModel()
        {
            UnloadCommand = new RelayCommand(() =>
            {
                // Only drops the reference. Unlike StopAllSounds, it does not call TryStop first.
                CurrentPlayer = null;
            });
            OnPlayCommand = new RelayParameterizedCommand(param =>
            {
                if (CurrentPlayer != null)
                {
                    CurrentPlayer.TryStop();
                }

                // A null parameter just clears the player. Any other value that is not an
                // AudioPlayer makes the cast throw, after the old player has already been stopped.
                CurrentPlayer = (AudioPlayer)param;
            });
        }

        /// <summary>
        /// Music maps to the SEARCH_MUSIC text and every other type maps to SEARCH_SONG.
        /// </summary>
        public string SearchPlaceHolder => Type != ResourceType.Music ? Localize.Get("SEARCH_SONG") : Localize.Get("SEARCH_MUSIC");

        public void StopAllSounds()
        {
            if (CurrentPlayer != null)
            {
                CurrentPlayer.TryStop();
            }

            CurrentPlayer = null;
        }
    }
}
