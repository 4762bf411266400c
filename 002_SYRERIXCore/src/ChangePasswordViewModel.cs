/*
 * Backs the change-password page. SaveCommand receives the page itself, validates its three
 * password boxes and sends the change through Api.Instance. Errors appear in Msg1 to Msg3 or in a
 * message box. BackCommand leaves the page by resetting navigation state.
 */
namespace SYRERIX.Core
{
    using SYRERIX.Localization;
    using System;
    using System.Windows;
    using System.Windows.Input;
    using User;

    public class ChangePasswordViewModel : BaseViewModel
    {
        #region 命令定义

        private ICommand _backCommand;

        public ICommand BackCommand
        {
            get => _backCommand;
            set
            {
                if (Equals(_backCommand, value)) return;
                _backCommand = value;
                OnPropertyChanged(nameof(BackCommand));
            }
        }

        private string _msg1;

        public string Msg1
        {
            get => _msg1;
            set
            {
                if (string.Equals(_msg1, value, StringComparison.Ordinal)) return;
                _msg1 = value;
                OnPropertyChanged(nameof(Msg1));
            }
        }
        private string _msg2;

        public string Msg2
        {
            get => _msg2;
            set
            {
                if (string.Equals(_msg2, value, StringComparison.Ordinal)) return;
                _msg2 = value;
                OnPropertyChanged(nameof(Msg2));
            }
        }
        private string _msg3;

        public string Msg3
        {
            get => _msg3;
            set
            {
                if (string.Equals(_msg3, value, StringComparison.Ordinal)) return;
                _msg3 = value;
                OnPropertyChanged(nameof(Msg3));
            }
        }
        private bool _isLoading;

        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                if (_isLoading == value) return;
                _isLoading = value;
                OnPropertyChanged(nameof(IsLoading));
            }
        }

        private ICommand _saveCommand;

        public ICommand SaveCommand
        {
            get => _saveCommand;
            set
            {
                if (Equals(_saveCommand, value)) return;
                _saveCommand = value;
                OnPropertyChanged(nameof(SaveCommand));
            }
        }

        #endregion

        public ChangePasswordViewModel()
        {
            BackCommand = new RelayCommand(() =>
            {
                // Both Location values are reset, so whichever host was showing this page goes
                // back to its home page.
                IoC.Get<AccountViewModel>().Location = AccountPage.Home;
                IoC.Get<WordProfleViewModel>().Location = WordProfilePage.Home;
            });

            SaveCommand = new RelayParameterizedCommand(ChangePassword);
        }

        public async void ChangePassword(object param)
        {
            // The command parameter must be the ChangePasswordPage; the passwords are read
            // straight from its boxes.
            var page = (ChangePasswordPage)param;

            var canSave = true;
            // Clearing first removes messages left from an earlier attempt before the new checks
            // run.
            Msg1 = Msg2 = Msg3 = null;
            // All three checks run without returning early, so every problem is shown at once.
            // Example: with the original box empty, new "abc" and confirm "abd", Msg1 and Msg3 are
            // set, Msg2 stays null, and no request is sent.
            if (string.IsNullOrEmpty(page.PB_Original.Password))
            {
                Msg1 = Localize.Get("ORIGINAL_PWD_WRONG");
                canSave = false;
            }

            if (string.IsNullOrEmpty(page.PB_NewPassword.Password))
            {
                Msg2 = Localize.Get("NEW_PWD_WRONG");
                canSave = false;
            }

            // Two empty boxes count as matching here; an empty new password is caught by the check
            // above.
            if (page.PB_NewPassword.Password != page.PB_ConfirmPassword.Password)
            {
                Msg3 = Localize.Get("CONFIRM_PWD_WRONG");
                canSave = false;
            }

            if (!canSave) return;

            // While a request is running, another Save still validates and resets the messages,
            // but its request is skipped by the IsLoading guard.
            await RunCommand(() => IsLoading, async () =>
            {
                var result = await SYRERIX.User.Api.Instance.ChangePassword(page.PB_Original.Password, page.PB_NewPassword.Password);
                if (!result.IsOK())
                {
                    // On failure the boxes keep their contents so the user can correct them.
                    MessageBox.Show(result.Message, Localize.Get("APP_NAME"), MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }
                else
                {
                    // The boxes are emptied only after the server has accepted the change.
                    page.PB_Original.Password = "";
                    page.PB_NewPassword.Password = "";
                    page.PB_ConfirmPassword.Password = "";

                    MessageBox.Show(Localize.Get("CHANGE_PASSWORD_SUCCESS"), Localize.Get("APP_NAME"), MessageBoxButton.OK);
                }
            });
        }
    }
}
