/*
 * Code-behind for an about window whose bindings resolve against a WordAboutViewModel constructed
 * with this window.
 */
using System.Windows;
using System.Windows.Controls;

namespace SYRERIX.Core
{
    /// <summary>
    /// Interaction logic for WordAbout.xaml
    /// </summary>
    public partial class WordAbout : Window
    {
        public WordAbout()
        {
            InitializeComponent();
            this.DataContext = new WordAboutViewModel(this);
        }
    }
}
