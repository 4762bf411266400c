/*
 * Turns an AccountPage value from a binding into the page control to show. Each conversion builds
 * a new page instance, so page state is not kept between switches. Only the source-to-target
 * direction is supported.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Controls;

namespace SYRERIX.Core
{
    public class AccountPageConverter : BaseConverter<AccountPageConverter>
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unboxing throws if the bound value is null or not an AccountPage.
            var page = (AccountPage)value;
            switch (page)
            {
                case AccountPage.Profile:
                    return new ProfilePage();
                case AccountPage.BrowsingHistory:
                    return new BrowsingHistoryPage();
                case AccountPage.Home:
                    return new AccountMainPage();
                case AccountPage.ChangePassword:
                    return new ChangePasswordPage();
                default:
                    // Any value without a case signals a breakpoint to the debugger, then falls
                    // back to the profile page.
                    Debugger.Break();
                    return new ProfilePage();
            }
        }

        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
