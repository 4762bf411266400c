/*
 * Binds the page to AccountViewModel and its Routes element to AccountHomeViewModel, both from
 * IoC.
 */
using System.Windows.Controls;

namespace SYRERIX.Core
{
    public partial class AccountMainPage : Page
    {
        public AccountMainPage()
        {
            InitializeComponent();
            DataContext = IoC.Get<AccountViewModel>();
            Routes.DataContext = IoC.Get<AccountHomeViewModel>();
        }
    }
}
