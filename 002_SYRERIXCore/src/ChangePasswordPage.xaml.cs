/*
 * Code-behind for the change-password page. Each page makes its own ChangePasswordViewModel
 * instead of taking one from IoC.
 */
using System.Windows;

namespace SYRERIX.Core
{
    /// <summary>
    /// ChangePasswordPage.xaml 的交互逻辑
    /// </summary>
    public partial class ChangePasswordPage
    {
        private readonly ChangePasswordViewModel mViewModel;

        public ChangePasswordPage()
        {
            InitializeComponent();
            mViewModel = new ChangePasswordViewModel();
            DataContext = mViewModel;
        }
    }
}
