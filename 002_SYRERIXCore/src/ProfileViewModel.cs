/*
 * Backs the profile form. It loads the current user's name, phone and WeChat id, sends an SMS
 * verification code to the phone, and submits the updated details with that code. A 200 ms
 * dispatcher timer counts down a 15-second wait after a code is sent. DelayTimeLeft decides both
 * whether another code may be requested and what the send button says. A successful update is
 * written to the shared user object and to the account and word profile view models that show the
 * name.
 */
using SYRERIX.User;
using SYRERIX.Localization;
using System;
using System.Windows.Threading;
using System.Windows.Controls;

namespace SYRERIX.Core
{
    public class ProfileViewModel : BaseViewModel
    {
        #region Constructor

        public ProfileViewModel()
        {
            // DispatcherTimer ticks on the dispatcher thread, so the tick handler can set bound
            // properties directly.
            mTimer = new DispatcherTimer
            {
                Interval = TimeSpan.FromMilliseconds(200),
            };
            mTimer.Tick += MTimer_Tick;


            // Back resets both the account area and the word profile area to their home pages.
            BackCommand = new RelayCommand(() =>
            {
                IoC.Get<AccountViewModel>().Location = AccountPage.Home;
                IoC.Get<WordProfleViewModel>().Location = WordProfilePage.Home;
            });

            RequestVerifyCodeCommand = new RelayParameterizedCommand(RequestVerifyCode);

            UpdateCommand = new RelayParameterizedCommand(UpdateInformation);

        }


        #endregion Constructor

        #region Binding Properties

        #region BackCommand

        public System.Windows.Input.ICommand BackCommand
        {
            get { return mBackCommand; }
            set
            {
                if (object.Equals(mBackCommand, value)) return;
                mBackCommand = value;
                OnPropertyChanged(nameof(BackCommand));
            }
        }

        #endregion BackCommand

        #region RequestVerifyCodeCommand

        public System.Windows.Input.ICommand RequestVerifyCodeCommand
        {
            get { return mRequestVerifyCodeCommand; }
            set
            {
                if (object.Equals(mRequestVerifyCodeCommand, value)) return;
                mRequestVerifyCodeCommand = value;
                OnPropertyChanged(nameof(RequestVerifyCodeCommand));
            }
        }

        #endregion RequestVerifyCodeCommand

        #region UpdateCommand

        public System.Windows.Input.ICommand UpdateCommand
        {
            get { return mUpdateCommand; }
            set
            {
                if (object.Equals(mUpdateCommand, value)) return;
                mUpdateCommand = value;
                OnPropertyChanged(nameof(UpdateCommand));
            }
        }

        #endregion UpdateCommand

        #region DelayTimeLeft

        /// <summary>
        /// Milliseconds left before another code may be requested; 0 means a request is allowed.
        /// CanRequestVerifyCode and SendingButtonText are computed from it, so the setter announces
        /// them too.
        /// </summary>
        public int DelayTimeLeft
        {
            get { return mDelayTimeLeft; }
            set
            {
                if (mDelayTimeLeft == value) return;
                mDelayTimeLeft = value;
                OnPropertyChanged(nameof(CanRequestVerifyCode));
                OnPropertyChanged(nameof(SendingButtonText));
                OnPropertyChanged(nameof(DelayTimeLeft));
            }
        }

        public bool CanRequestVerifyCode { get { return DelayTimeLeft <= 0; } }

        #endregion DelayTimeLeft

        #region MobilePhoneNumber

        public string MobilePhoneNumber
        {
            get { return mMobilePhoneNumber; }
            set
            {
                if (string.Equals(mMobilePhoneNumber, value, StringComparison.Ordinal)) return;
                mMobilePhoneNumber = value;
                OnPropertyChanged(nameof(MobilePhoneNumber));
            }
        }

        #endregion MobilePhoneNumber

        #region FullName

        public string FullName
        {
            get { return mFullName; }
            set
            {
                if (string.Equals(mFullName, value, StringComparison.Ordinal)) return;
                mFullName = value;
                OnPropertyChanged(nameof(FullName));
            }
        }

        #endregion FullName

        #region WeChat

        public string WeChat
        {
            get { return mWeChat; }
            set
            {
                if (string.Equals(mWeChat, value, StringComparison.Ordinal)) return;
                mWeChat = value;
                OnPropertyChanged(nameof(WeChat));
            }
        }

        #endregion WeChat

        #region VerifyCode

        public string VerifyCode
        {
            get { return mVerifyCode; }
            set
            {
                if (string.Equals(mVerifyCode, value, StringComparison.Ordinal)) return;
                mVerifyCode = value;
                OnPropertyChanged(nameof(VerifyCode));
            }
        }

        #endregion VerifyCode

        #region IsLoading

        public bool IsLoading
        {
            get { return mIsLoading; }
            set
            {
                if (mIsLoading == value) return;
                mIsLoading = value;
                OnPropertyChanged(nameof(IsLoading));
            } 
        }

        #endregion IsLoading

        #region ErrorMessage

        public string ErrorMessage
        {
            get { return mErrorMessage; }
            set
            {
                if (string.Equals(mErrorMessage, value, StringComparison.Ordinal)) return;
                mErrorMessage = value;
                OnPropertyChanged(nameof(ErrorMessage));
            }
        }

        #endregion ErrorMessage

        #endregion Binding Properties

        #region Commands

        /// <summary>
        /// Copies the stored user values into the form. VerifyCode and ErrorMessage keep whatever
        /// they held.
        /// </summary>
        public void Load()
        {
            var user = User.User.Instance;
            WeChat = user.WeChat;
            MobilePhoneNumber = user.MobilePhone;
            FullName = user.RealName;
        }

        /// <summary>
        /// The parameter must be the ProfilePage, so the first empty field can be focused: 0 for
        /// name, 1 for phone, 2 for code. The checks run in that order and stop at the first empty
        /// field. WeChat may be empty.
        /// </summary>
        private async void UpdateInformation(object ctrl)
        {
            var profilePage = (ProfilePage)ctrl;
            ErrorMessage = null;
            if (string.IsNullOrEmpty(FullName))
            {
                ErrorMessage = Localize.Get("FORM_NO_FILLED");//"姓名未填写";
                profilePage.FocusInput(0);
                return;
            }

            if (string.IsNullOrEmpty(MobilePhoneNumber))
            {
                ErrorMessage = Localize.Get("FORM_NO_FILLED");//"手机号未填写";
                profilePage.FocusInput(1);
                return;
            }

            if (string.IsNullOrEmpty(VerifyCode))
            {
                ErrorMessage = Localize.Get("FORM_NO_FILLED");//"验证码未填写";
                profilePage.FocusInput(2);
                return;
            }

            await RunCommand(() => IsLoading, async () =>
            {
                var result = await SYRERIX.User.Api.Instance.UpdateInformation(FullName, MobilePhoneNumber, VerifyCode, WeChat);
                // The server message is shown whether or not the update succeeded. Only on success
                // are the user object and the displayed names updated.
                ErrorMessage = result.Message;
                if (result.IsOK())
                {
                    IoC.Get<AccountViewModel>().RealName = FullName;
                    User.User.Instance.RealName = FullName;
                    User.User.Instance.MobilePhone = MobilePhoneNumber;
                    User.User.Instance.WeChat = WeChat;

                    IoC.Get<WordProfleViewModel>().RealName = FullName;
                }
            });
        }


        ~ProfileViewModel()
        {
            mTimer.Stop();
            mTimer.Tick -= MTimer_Tick;
        }

        /// <summary>
        /// Recomputes from the clock rather than counting ticks, so a late tick does not slow the
        /// countdown. Example: 4,300 ms after the send, DelayTimeLeft is 10,700 and the button
        /// reads 10s. Once it reaches 0 or below, it is set to 0 and the timer stops.
        /// </summary>
        private void MTimer_Tick(object sender, EventArgs e)
        {
            var timeLeft = DateTime.Now - mStartRequestTime;
            DelayTimeLeft = 15000 - (int)timeLeft.TotalMilliseconds;
            if (DelayTimeLeft <= 0)
            {
                DelayTimeLeft = 0;
                mTimer.Stop();
            }
        }

        public string SendingButtonText
        {
            get
            {
                // Integer division truncates, so 10,700 ms shows 10s and the final 999 ms show 0s.
                if (DelayTimeLeft > 0) return $"{Localize.Get("SENDED")}({(DelayTimeLeft / 1000)}s)";//$"已发送({(DelayTimeLeft / 1000)}s)";
                return Localize.Get("REQUEST");//"请求";
            }
        }

        /// <summary>
        /// The parameter must be the phone TextBox, which is focused when the number is null or
        /// fails the validator. While a countdown is running, the request is ignored.
        /// </summary>
        private async void RequestVerifyCode(object ctrl)
        {
            var textBox = (TextBox)ctrl;
            ErrorMessage = null;
            if (MobilePhoneNumber == null || !Validator.IsPhoneNumber(MobilePhoneNumber))
            {
                ErrorMessage = Localize.Get("INVALID_MOBILE_PHONE");//"请输入正确的手机号";
                textBox.Focus();
                return;
            }

            if (!CanRequestVerifyCode) return;


            // The wait is claimed before the network call, so clicks during the await are
            // rejected. Until the timer starts, the value stays at 15,000 and the button shows
            // 15s.
            DelayTimeLeft = 15000;

            var result = await SYRERIX.User.Api.Instance.RequestVerifyCode(MobilePhoneNumber, SMS_Type.SignUp);
            if (!result.IsOK())
            {
                ErrorMessage = result.Message;
                // A failed request releases the wait at once so the user can try again.
                DelayTimeLeft = 0;
                return;
            }

            // The countdown is measured from when the server answered, not from the click.
            mStartRequestTime = DateTime.Now;
            mTimer.Start();
        }

        #endregion Commands

        #region Private Fields 

        private DateTime mStartRequestTime;
        private System.Windows.Input.ICommand mBackCommand;
        private System.Windows.Input.ICommand mRequestVerifyCodeCommand;
        private DispatcherTimer mTimer;
        private System.Windows.Input.ICommand mUpdateCommand;
        private int mDelayTimeLeft;
        private string mMobilePhoneNumber;
        private string mFullName;
        private string mWeChat;
        private string mVerifyCode;
        private bool mIsLoading;
        private string mErrorMessage;
        #endregion Private Fields
    }
}
