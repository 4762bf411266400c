/*
 * Tips window; its view model is handed the window it is shown in.
 */
using System.Windows;

namespace SYRERIX.Core
{
    public partial class TipsAndTricks : Window
    {
        public TipsAndTricks()
        {
            InitializeComponent();
            DataContext = new TipsAndTricksViewModel(this);
        }
    }
}
