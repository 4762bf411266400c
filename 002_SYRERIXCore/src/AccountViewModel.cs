/*
 * Holds the account area's state: the current sub-page in Location, and the signed-in user's name
 * and avatar copied from User.Instance. FetchData fills the profile fields once. LogoutCommand
 * ends the session and blanks those fields, so the next FetchData loads them again. It then
 * broadcasts a "Logout" message for other parts of the app.
 */
namespace SYRERIX.Core
{
    using System.Threading.Tasks;
    using System.Windows.Input;
    using SYRERIX.User;
    public class AccountViewModel : BaseTaskPanelViewModel
    {
        private AccountPage mLocation = AccountPage.Home;

        public AccountPage Location
        {
            get => mLocation;
            set
            {
                if (mLocation == value) return;

                mLocation = value;
                OnPropertyChanged(nameof(Location));
            }
        }

        #region 视图相关数据

        private string _mRealName;

        public string RealName
        {
            get => _mRealName;
            set
            {
                // Because the comparison is ordinal, assigning the same text again, or null over
                // null, raises no notification.
                if (string.Equals(_mRealName, value, System.StringComparison.Ordinal)) return;
                _mRealName = value;
                OnPropertyChanged(nameof(RealName));
            }
        }
        private string _mAvatar;

        public string Avatar
        {
            get => _mAvatar;
            set
            {
                if (string.Equals(_mAvatar, value, System.StringComparison.Ordinal)) return;
                _mAvatar = value;
                OnPropertyChanged(nameof(Avatar));
            }
        }
        #endregion

        #region 命令定义

        private ICommand _logoutCommand;

        public ICommand LogoutCommand
        {
            get => _logoutCommand;
            set
            {
                if (Equals(_logoutCommand, value)) return;
                _logoutCommand = value;
                OnPropertyChanged(nameof(LogoutCommand));
            }
        }
        #endregion
        public AccountViewModel()
        {
            // The async delegate runs as an async void handler. The profile fields are cleared
            // only after Logout completes, and the message is fired last, once the profile is
            // already blank.
            LogoutCommand = new RelayCommand(
                async delegate
                {
                    await User.Instance.Logout();
                    IoC.Get<AccountViewModel>().Avatar = null;
                    IoC.Get<AccountViewModel>().RealName = null;
                    IoC.Messenger.Fire("Logout", 0, 0);
                }
            );
        }

        public override async Task FetchData()
        {
            await Task.Delay(0);
            // RealName serves as the loaded marker: once it is set it is not read again until
            // logout resets it to null. Unlike the base version, this override does not go through
            // RunCommand, so IsLoading stays false.
            if (RealName == null)
            {
                var u = User.Instance;
                RealName = u.RealName;
                Avatar = u.Avatar;
            }
        }
    }
}
