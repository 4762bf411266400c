/*
 * Premium window that takes its view model from IoC and hands it the window through SetWindow
 * before binding. It asks the view model to load goods once the Loaded event fires, rather than in
 * the constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace SYRERIX.Core
{
    /// <summary>
    /// Interaction logic for Premium.xaml
    /// </summary>
    public partial class Premium : Window
    {
        PremiumViewModel mViewModel;
        public Premium()
        {
            InitializeComponent();
            mViewModel = IoC.Get<PremiumViewModel>();
            mViewModel.SetWindow(this);
            DataContext = mViewModel;
            Loaded += Premium_Loaded;
        }

        private void Premium_Loaded(object sender, RoutedEventArgs e)
        {
            mViewModel.GetGoods();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }
    }
}
