/*
 * Binds the history page to the AccountHomeViewModel from IoC, as AccountMainPage's Routes does.
 */
using System.Windows.Controls;

namespace SYRERIX.Core
{
    public partial class BrowsingHistoryPage : Page
    {
        public BrowsingHistoryPage()
        {
            InitializeComponent();
            DataContext = IoC.Get<AccountHomeViewModel>();
        }
    }
}
