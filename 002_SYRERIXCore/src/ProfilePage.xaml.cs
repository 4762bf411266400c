using System.Windows.Controls;

namespace SYRERIX.Core
{
    public partial class ProfilePage : Page
    {
        public ProfilePage()
        {
            InitializeComponent();
            var viewModel = new ProfileViewModel();
            DataContext = viewModel;
            viewModel.Load();
        }

        /// <summary>
        /// Moves the focus to the name (0), phone (1) or verification code (2) box.
        /// </summary>
        public void FocusInput(int index)
        {
            var inputs = new[] { TB_FullName, TB_MobilePhone, TB_VerifyCode };
            inputs[index].Focus();
        }
    }
}
