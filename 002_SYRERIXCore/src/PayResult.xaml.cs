/*
 * Page whose two buttons act on the shared PremiumViewModel from IoC: one clears its SubPage, the
 * other closes its window.
 */
using System.Windows.Controls;

namespace SYRERIX.Core
{
    /// <summary>
    /// Interaction logic for PayResult.xaml
    /// </summary>
    public partial class PayResult : Page
    {
        public PayResult()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var premiumViewModel = IoC.Get<PremiumViewModel>();
            premiumViewModel.SubPage = null;
        }

        private void Button_Click_1(object sender, System.Windows.RoutedEventArgs e)
        {
            var premiumVM = IoC.Get<PremiumViewModel>();
            premiumVM.CloseWindow();
        }
    }
}
