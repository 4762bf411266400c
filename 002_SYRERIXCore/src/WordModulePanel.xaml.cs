/*
 * Module pane; its detail part binds to ModuleDetailViewModel from IoC, which the back and rewrite
 * clicks drive.
 */
using System.Windows;

namespace SYRERIX.Core
{
    public partial class WordModulePanel : BasePanel<WordModuleViewModel>
    {
        private readonly ModuleDetailViewModel mDetail = IoC.Get<ModuleDetailViewModel>();

        public WordModulePanel()
        {
            InitializeComponent();
            // The detail shows a module's HTML in this panel's browser.
            Detail.DataContext = mDetail;
            mDetail.browser = ModuleBrowser;
        }

        private void BackButton_Click(object sender, RoutedEventArgs e)
        {
            mDetail.GoBack();
        }

        private async void RewriteButton_Click(object sender, RoutedEventArgs e)
        {
            await mDetail.ReWrite();
            // Set after the await, so the detail expands only once ReWrite completes, and stays as
            // it is if ReWrite throws.
            mDetail.IsExpanded = true;
        }
    }
}
