/*
 * Handles navigation inside the account area. RouteCommand takes a route string from the view and
 * sets Location on the AccountViewModel resolved from IoC, which the account views observe.
 */
namespace SYRERIX.Core
{
    using System.Windows.Input;

    public class AccountHomeViewModel : BaseViewModel
    {
        #region 视图相关数据

        /// <summary>
        /// Computed on every read. No change notification is ever raised for it, so a binding only
        /// sees the value read when it binds.
        /// </summary>
        public string VipTimeLimit => FormatVipTimeLeft();
        #endregion

        #region 命令定义

        private ICommand _routeCommand;

        public ICommand RouteCommand
        {
            get => _routeCommand;
            set
            {
                if (Equals(_routeCommand, value)) return;
                _routeCommand = value;
                OnPropertyChanged(nameof(RouteCommand));
            }
        }

        #endregion

        private string FormatVipTimeLeft()
        {
            return "D180";
        }

        public AccountHomeViewModel()
        {
            // The parameter is cast to string, so a non-string argument throws. Null and any
            // unknown key fall to the default case and send the account view back to Home.
            RouteCommand = new RelayParameterizedCommand(parameter =>
            {
                var obj = IoC.Get<AccountViewModel>();
                switch ((string) parameter)
                {
                    case "profile":
                        obj.Location = AccountPage.Profile;
                        break;
                    case "change_password":
                        obj.Location = AccountPage.ChangePassword;
                        break;
                    default:
                        obj.Location = AccountPage.Home;
                        break;
                }
            });
        }
    }
}
