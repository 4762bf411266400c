/*
 * Routes binds to WordProfileMainPageViewModel from IoC, and each Location change runs
 * ShowLocation again, as the constructor does once.
 */
using System.Windows;

namespace SYRERIX.Core
{
    /// <summary>
    /// The account home, or the profile or password page, as WordProfleViewModel.Location says.
    /// </summary>
    public partial class WordProflePanel : BasePanel<WordProfleViewModel>
    {
        public WordProflePanel()
        {
            InitializeComponent();
            Routes.DataContext = IoC.Get<WordProfileMainPageViewModel>();
            mViewModel.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(WordProfleViewModel.Location)) ShowLocation();
            };
            ShowLocation();
        }

        private void ShowLocation()
        {
            var home = mViewModel.Location == WordProfilePage.Home;
            Home.Visibility = home ? Visibility.Visible : Visibility.Collapsed;
            SubPage.Visibility = home ? Visibility.Collapsed : Visibility.Visible;
            // A new page is built on every change, so the profile page loads its data afresh and
            // earlier input is dropped. Home, or any other location, leaves the sub-page empty.
            SubPage.Content = mViewModel.Location == WordProfilePage.Profile ? new ProfilePage()
                : mViewModel.Location == WordProfilePage.ChangePassword ? (object)new ChangePasswordPage() : null;
        }
    }
}
