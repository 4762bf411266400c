/*
 * Code-behind for a help window whose bindings resolve against a TipsAndTricksViewModel
 * constructed with this window.
 */
using System.Windows;
using System.Windows.Controls;

namespace SYRERIX.Core
{
    /// <summary>
    /// Interaction logic for WordHelp.xaml
    /// </summary>
    public partial class WordHelp : Window
    {
        public WordHelp()
        {
            InitializeComponent();
            this.DataContext = new TipsAndTricksViewModel(this);
        }
    }
}
