/*
 * Payment page that renders HTML returned by the Payment service's GetAlipayEntry for the current
 * OrderNo. When the page unloads, it asks that same service to check the order status.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace SYRERIX.Core
{
    /// <summary>
    /// WebViewer.xaml 的交互逻辑
    /// </summary>
    public partial class WebViewer : Page
    {
        public WebViewer()
        {
            InitializeComponent();
            Unloaded += WebViewer_Unloaded;
        }

        private void WebViewer_Unloaded(object sender, RoutedEventArgs e)
        {
            IoC.Get<Payment>().GetOrderStatus();
        }

        public async void Show()
        {
            var payment = IoC.Get<Payment>();
            var html = await payment.GetAlipayEntry(payment.OrderNo);
            browser.NavigateToString(html);
        }
    }
}
