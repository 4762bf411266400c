/*
 * Code-behind for the account panel, whose FetchData awaits the fetch of the panel's view model.
 */
using System.Windows;

namespace SYRERIX.Core
{
    /// <summary>
    /// Account.xaml 的交互逻辑
    /// </summary>
    public partial class Account : BaseAccount
    {
        public Account()
        {
            InitializeComponent();
        }

        public override async System.Threading.Tasks.Task FetchData() 
        {
            await mViewModel.FetchData();
        }
    }
}
