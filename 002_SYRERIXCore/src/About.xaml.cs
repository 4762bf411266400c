/*
 * Builds the About window and binds it to an AboutViewModel, which receives the window itself.
 */
using System.Windows;
using System.Windows.Controls;

namespace SYRERIX.Core
{
    /// <summary>
    /// Interaction logic for About.xaml
    /// </summary>
    public partial class About : Window
    {
        public About()
        {
            InitializeComponent();
            DataContext = new AboutViewModel(this);
        }
    }
}
