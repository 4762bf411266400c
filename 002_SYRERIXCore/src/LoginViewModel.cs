/*
 * Drives the login window with three ways in: phone and password, phone and SMS code, and a
 * QR-code page shown in a WebBrowser that reports back through a JsContext. A QR result that
 * carries a UnionId switches to binding mode. In that mode the user binds a phone with an SMS code
 * and then scans again. Both send-code commands start a shared 15-second countdown, and a 100 ms
 * DispatcherTimer turns it into the send button's label and enabled state. A successful login
 * closes the window passed to the constructor, and each network call goes through RunCommand with
 * IsLoading.
 */
using System;
using System.Security;
using System.Timers;
using System.Windows;
using System.Windows.Input;
using SYRERIX.Localization;
using SYRERIX.User;
using SYRERIX.User.Models;
using System.Windows.Controls;


namespace SYRERIX.Core
{
    using Timer = System.Timers.Timer;
    using ElapsedEventArgs = System.Timers.ElapsedEventArgs;
    using ElapsedEventHandler = System.Timers.ElapsedEventHandler;
    using System.Windows.Threading;
    using Result = SYRERIX.User.Result<SYRERIX.User.Models.Account>;

    public class LoginViewModel : BaseViewModel
    {
        #region Member Variables

        DispatcherTimer mTimer;
        /// <summary>
        /// The window given to the constructor; CloseCommand, a successful login and a QR login
        /// without a UnionId all close it.
        /// </summary>
        Window mWindow;
        /// <summary>
        /// Handed to the browser as ObjectForScripting; its callback is onLogged.
        /// </summary>
        JsContext context;

        /// <summary>
        /// Countdown length in milliseconds. 0 means no countdown is running, and onInterval resets
        /// it to 0 once the time runs out.
        /// </summary>
        private long LifespanInternal;
        /// <summary>
        /// Milliseconds since the Unix epoch, in UTC, when the latest code request started the
        /// countdown.
        /// </summary>
        private long LifespanStartTime;

        private int _captionHeight = 40;
        public int CaptionHeight
        {
            get => _captionHeight;
            set
            {
                bool changed = this._captionHeight != value;
                if (!changed) { return; }
                this._captionHeight = value;
                this.OnPropertyChanged("CaptionHeight");
            }
        }

        /// <summary>
        /// ErrorMessage1 holds the phone format error and ErrorMessage2 the password format error;
        /// Login clears both before it validates.
        /// </summary>
        private string _errorMessage1 = "";
        public string ErrorMessage1
        {
            get => _errorMessage1;
            set
            {
                bool changed = !string.Equals(_errorMessage1, value, StringComparison.Ordinal);
                if (!changed) { return; }
                _errorMessage1 = value;
                this.OnPropertyChanged("ErrorMessage1");
            }
        }

        private string _errorMessage2 = "";
        public string ErrorMessage2
        {
            get => _errorMessage2;
            set
            {
                bool changed = !string.Equals(_errorMessage2, value, StringComparison.Ordinal);
                if (!changed)
                {
                    return;
                }
                _errorMessage2 = value;
                this.OnPropertyChanged("ErrorMessage2");
            }
        }

        private string _errorMessage3 = "";
        public string ErrorMessage3
        {
            get => _errorMessage3;
            set
            {
                bool changed = !string.Equals(_errorMessage3, value, StringComparison.Ordinal);
                if (!changed)
                {
                    return;
                }
                _errorMessage3 = value;
                this.OnPropertyChanged("ErrorMessage3");
            }
        }

        private bool _isLoading = false;
        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                bool changed = this._isLoading != value;
                if (!changed)
                {
                    return;
                }
                this._isLoading = value;
                this.OnPropertyChanged("IsLoading");
            }
        }

        private string _phone = null;
        public string Phone
        {
            get => _phone;
            set
            {
                bool changed = !string.Equals(_phone, value, StringComparison.Ordinal);
                if (!changed)
                {
                    return;
                }
                _phone = value;
                this.OnPropertyChanged("Phone");
            }
        }

        private string _password = null;
        public string Password
        {
            get => _password;
            set
            {
                bool changed = !string.Equals(_password, value, StringComparison.Ordinal);
                if (!changed)
                {
                    return;
                }
                _password = value;
                this.OnPropertyChanged("Password");
            }
        }

        /// <summary>
        /// Feedback from SendCode and BindingPhone; SendCodeEx writes ResponseMessage instead.
        /// </summary>
        private string _infoMessage = "";
        public string InfoMessage//info message
        {
            get => _infoMessage;
            set
            {
                bool changed = !string.Equals(_infoMessage, value, StringComparison.Ordinal);
                if (!changed)
                {
                    return;
                }
                _infoMessage = value;
                this.OnPropertyChanged("InfoMessage");
            }
        }

        private bool _isAgreementChecked = true;
        public bool IsAgreementChecked
        {
            get => _isAgreementChecked;
            set
            {
                bool changed = this._isAgreementChecked != value;
                if (!changed)
                {
                    return;
                }
                this._isAgreementChecked = value;
                this.OnPropertyChanged("IsAgreementChecked");
            }
        }

        private ICommand _closeCommand = null;
        public ICommand CloseCommand
        {
            get => _closeCommand;
            set
            {
                bool changed = !object.Equals(this._closeCommand, value);
                if (!changed)
                {
                    return;
                }
                this._closeCommand = value;
                this.OnPropertyChanged("CloseCommand");
            }
        }

        private ICommand _loginCommand = null;
        public ICommand LoginCommand
        {
            get => _loginCommand;
            set
            {
                bool changed = !object.Equals(this._loginCommand, value);
                if (!changed)
                {
                    return;
                }
                this._loginCommand = value;
                this.OnPropertyChanged("LoginCommand");
            }
        }

        /// <summary>
        /// Selects the path Login takes. Phone checks a password, and SMS sends ValidateCode
        /// instead. Any other value makes Login do nothing beyond clearing messages.
        /// </summary>
        private LoginType _type = LoginType.Phone;
        public LoginType Type
        {
            get => _type;
            set
            {
                bool changed = this._type != value;
                if (!changed)
                {
                    return;
                }
                this._type = value;
                this.OnPropertyChanged("Type");
            }
        }

        private Timer timer;

        /// <summary>
        /// Runs action once after interval milliseconds. Any earlier pending timer is disabled and
        /// closed first, so at most one action is pending. The handler disables its own timer
        /// before acting, which stops the default auto-reset from repeating it. Elapsed is raised
        /// on a thread-pool thread, so action runs off the UI thread.
        /// </summary>
        private void SetTimeout(double interval, Action action)
        {
            if (timer != null)
            {
                timer.Enabled = false;
                timer.Close();
            }
            timer = new Timer(interval);
            timer.Elapsed += (sender, args) =>
            {
                timer.Enabled = false;
                action();
            };
            this.timer.Enabled = true;
        }

        #endregion

        #region C'tor

        public LoginViewModel(Window window)
        {
            this.mWindow = window;

            this.CloseCommand = new RelayCommand(() =>
            {
                mWindow.Close();
            });
            // On the Phone path, the parameter of this command carries the password box.
            this.LoginCommand = new RelayParameterizedCommand(Login);

            // Once this object is set as ObjectForScripting, the browser page can call onLogged
            // through it.
            context = new JsContext(onLogged);

            // Ticks every 100 ms on the UI thread to update the resend button text and enabled
            // state, until the window closes.
            mTimer = new DispatcherTimer
            {
                Interval = TimeSpan.FromMilliseconds(100)
            };
            mTimer.Tick += onInterval;
            mTimer.Start();
            // Stops the ticking once the window closes, whichever path closed it.
            mWindow.Closed += (sender, e) => mTimer.Stop();

        }

        /// <summary>
        /// Turns the countdown into button state. Example: a request started at T with
        /// LifespanInternal 15000 and checked at T+4200 leaves remaining at 10800, and the label
        /// shows 10s because the division truncates. Once elapsed passes 15000, remaining is
        /// clamped to 0 for one last label and LifespanInternal is zeroed. The next tick then
        /// re-enables the button and restores the plain label.
        /// </summary>
        private void onInterval(object sender, EventArgs e)
        {
            if (LifespanInternal > 0)
            {
                // Current time as epoch milliseconds, on the same scale as LifespanStartTime.
                long now = (long)(DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).TotalMilliseconds);
                long elapsed = now - LifespanStartTime;
                long remaining = LifespanInternal - elapsed;

                if (remaining < 0)
                {
                    remaining = 0;
                    LifespanInternal = 0;
                }
                this.RemainningText = string.Format("发送({0}s)", (remaining / 1000));
                this.SendCodeEnabled = false;
            }
            else
            {
                RemainningText = "发送";
                this.SendCodeEnabled = true;
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Clears earlier messages, then follows the path that Type chooses. Both paths close the
        /// window on success and otherwise show the server message in a message box.
        /// </summary>
        private async void Login(object paramter)
        {
            ResponseMessage = "";
            ErrorMessage1 = "";
            ErrorMessage2 = "";
            if (this.Type == LoginType.Phone)
            {
                // On the Phone path the parameter must implement IHavePassword. The password is
                // read as a SecureString and is only converted with Unsecure when it is sent.
                SecureString pwd = ((IHavePassword)paramter).SecurePassword;
                if (!ValidateInput(pwd))
                {
                    return;
                }
                await RunCommand(() => IsLoading, async () =>
                {
                    Result result = await User.User.Instance.Login(Phone, pwd.Unsecure(), Type);

                    if (result.IsOK())
                    {
                        mWindow.Close();
                    }
                    else
                    {
                        MessageBox.Show(result.Message);
                    }
                });
            }
            else if (this.Type == LoginType.SMS)
            {
                // The SMS path checks only the phone format; ValidateCode is sent as typed.
                if (!Validator.IsPhoneNumber(Phone))
                {
                    ErrorMessage1 = Localize.Get("INVALID_FORMAT");
                    return;
                }
                await RunCommand(() => IsLoading, async () =>
                {
                    Result result = await User.User.Instance.Login(Phone, ValidateCode, Type);

                    if (result.IsOK())
                    {
                        mWindow.Close();
                    }
                    else
                    {
                        MessageBox.Show(result.Message);
                    }
                });
            }
        }

        /// <summary>
        /// Runs both checks before returning, so the password and phone errors can appear together
        /// instead of one at a time.
        /// </summary>
        private bool ValidateInput(SecureString pwd)
        {
            bool ret = true;
            if (!Validator.IsPassword(pwd))
            {
                ret = false;
                ErrorMessage2 = Localize.Get("INVALID_FORMAT");
            }
            if (!Validator.IsPhoneNumber(Phone))
            {
                ret = false;
                ErrorMessage1 = Localize.Get("INVALID_FORMAT");
            }

            return ret;
        }

        private RelayParameterizedCommand changeModeCommand;
        public ICommand ChangeModeCommand
        {
            get
            {
                return changeModeCommand ?? (changeModeCommand = new RelayParameterizedCommand(ChangeMode));
            }
        }

        /// <summary>
        /// The browser given to ChangeMode; BindingPhone reloads the QR page in it.
        /// </summary>
        private WebBrowser browserInternal;

        /// <summary>
        /// Acts only while QRCodeMode is true. The browser passed as the parameter is kept in
        /// browserInternal so that a later phone binding can reload the QR page in it.
        /// </summary>
        private void ChangeMode(object commandParameter)
        {
            ResponseMessage = "";
            if (!QRCodeMode)
            {
                return;
            }
            WebBrowser browser = (WebBrowser)commandParameter;
            browserInternal = browser;
            showAndNavigate(browser);
        }

        /// <summary>
        /// Hides the browser, attaches context so the page can call onLogged, and loads the QR
        /// login page with the app type as the state value. The browser is also stored in _browser,
        /// which onLogged uses to reload the page after a failure.
        /// </summary>
        private void showAndNavigate(WebBrowser browser)
        {
            _browser = browser;
            string uri = "https://qr-login.example/wxQrcode?state=" + NetworkSession.AppType;

            browser.Visibility = Visibility.Collapsed;
            browser.ObjectForScripting = context;
            browser.Navigate(uri);
        }

        /// <summary>
        /// Called by the page script with the login payload. A successful result with no UnionId
        /// closes the window, while one with a UnionId enters binding mode and keeps the id for
        /// BindingPhone. A failure shows its message and reloads the QR page if showAndNavigate has
        /// stored a browser.
        /// </summary>
        public void onLogged(string message)
        {
            Console.WriteLine(message);
            Result result = User.User.Instance.LoginResolution(message);
            if (result.IsOK())
            {
                if (result.Data.UnionId == null)
                {
                    mWindow.Close();
                }
                else
                {
                    BindingMode = true;
                    this.uniqueId = result.Data.UnionId;
                }
            }
            else
            {
                MessageBox.Show(result.Message);
                if (_browser != null)
                {
                    showAndNavigate(_browser);
                }
            }
        }

        private bool _bindingMode = false;
        private bool _qrCodeMode = false;
        /// <summary>
        /// Also raises a change for ChangeModeCommand, so bindings on the command re-read it when
        /// the mode flips.
        /// </summary>
        public bool QRCodeMode { get => _qrCodeMode;
            set
            {
                if (_qrCodeMode == value) { return; }
                _qrCodeMode = value;
                OnPropertyChanged("ChangeModeCommand");
                OnPropertyChanged("QRCodeMode");
            }
        }
        public bool BindingMode { get => _bindingMode;
            set
            {
                if (_bindingMode == value) { return; }
                _bindingMode = value;
                OnPropertyChanged(nameof(this.BindingMode));
            }
        }
        private string _vc = null;
        public string ValidateCode { get => _vc;
            set
            {
                if (string.Equals(_vc, value, StringComparison.Ordinal)) { return; }
                _vc = value;
                OnPropertyChanged(nameof(this.ValidateCode));
            }
        }

        private RelayParameterizedCommand bindingPhoneCommand;
        public ICommand BindingPhoneCommand
        {
            get
            {
                return bindingPhoneCommand ?? (bindingPhoneCommand = new RelayParameterizedCommand(BindingPhone));
            }
        }

        /// <summary>
        /// Binds Phone to the stored uniqueId using ValidateCode. On success, binding mode ends and
        /// the QR page reloads in browserInternal so the user scans again. On failure, the server
        /// message goes to InfoMessage.
        /// </summary>
        private async void BindingPhone(object commandParameter)
        {
            await RunCommand(() => IsLoading, async () =>
            {
                Result<NullData> result = await Api.Instance.BindPhone(Phone, uniqueId, ValidateCode);

                if (result.IsOK())
                {
                    MessageBox.Show("绑定手机号成功，请重新扫码进入。");
                    this.BindingMode = false;
                    showAndNavigate(browserInternal);
                }
                else
                {
                    this.InfoMessage = result.Message;
                }
            });
        }

        private WebBrowser _browser = null;
        private string _rt = "发送";
        public string RemainningText { get => _rt;
            set
            {
                bool changed = !string.Equals(_rt, value, StringComparison.Ordinal);
                if (!changed) { return; }
                _rt = value;
                OnPropertyChanged(nameof(this.RemainningText));
            }
        }

        private RelayParameterizedCommand sendCodeCommand;
        public ICommand SendCodeCommand
        {
            get
            {
                return sendCodeCommand ?? (sendCodeCommand = new RelayParameterizedCommand(SendCode));
            }
        }

        /// <summary>
        /// onInterval sets this on every tick: false while a countdown runs and true otherwise, so
        /// a value set anywhere else is overwritten within 100 ms.
        /// </summary>
        private bool _sEnabled = true;
        public bool SendCodeEnabled { get => _sEnabled;
            set
            {
                if (_sEnabled == value) { return; }
                _sEnabled = value;
                OnPropertyChanged(nameof(this.SendCodeEnabled));
            }
        }

        /// <summary>
        /// Checks the phone before anything else. The countdown starts before the request, so the
        /// button locks within one 100 ms tick while the request is still pending. It runs its full
        /// length whether or not the request succeeds.
        /// </summary>
        private async void SendCode(object commandParameter)
        {
            if (!Validator.IsPhoneNumber(Phone))
            {
                this.InfoMessage = "请输入正确的手机号码";
                return;
            }

            this.LifespanStartTime = (long)(DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).TotalMilliseconds);
            // 15000 ms; the first tick after the request shows about 14s because the label
            // truncates.
            this.LifespanInternal = 15000;
            
            await RunCommand(() => IsLoading, async () =>
            {
                Result<NullData> result = await Api.Instance.RequestVerifyCode(Phone, SMS_Type.Binding);
                // A failed request shows the server's message instead of the sent one.
                InfoMessage = result.IsOK() ? string.Format("验证码已发送至:{0}", Phone) : result.Message;
            });
        }

        private string responseMessage = null;
        public string ResponseMessage
        {
            get { return responseMessage; }
            set
            {
                bool changed = !string.Equals(responseMessage, value, StringComparison.Ordinal);
                if (!changed) { return; }
                responseMessage = value;
                this.OnPropertyChanged("ResponseMessage");
            }
        }

        /// <summary>
        /// Set by onLogged from the QR result's UnionId and sent with BindPhone.
        /// </summary>
        private string uniqueId = "";

        private RelayParameterizedCommand sendCodeCommandEx;
        public ICommand SendCodeCommandEx
        {
            get
            {
                return sendCodeCommandEx ?? (sendCodeCommandEx = new RelayParameterizedCommand(SendCodeEx));
            }
        }

        /// <summary>
        /// Starts the same countdown as SendCode but requests the sign-in code type. It skips the
        /// phone check and reports through ResponseMessage rather than InfoMessage.
        /// </summary>
        private async void SendCodeEx(object commandParameter)
        {          
            this.LifespanStartTime = (long)(DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).TotalMilliseconds);
            this.LifespanInternal = 15000;

            await RunCommand(() => IsLoading, async () =>
            {
                Result<NullData> result = await Api.Instance.RequestVerifyCode(Phone, SMS_Type.SignIn);
                ResponseMessage = result.IsOK() ? string.Format("验证码已发送至:{0}", Phone) : result.Message;
            });
        }
        #endregion
    }
}
