using System;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace SYRERIX.Core
{
    /// <summary>
    /// The order being paid: its QR code, and a timer that asks for its status while the QR page
    /// shows; once paid, the premium window shows PayResult.
    /// </summary>
    public class OrderViewModel : BaseViewModel
    {
        private string mGood;
        private int mPrice;
        private string mOrderNo;
        private DispatcherTimer mTimer;

        public string Good
        {
            get => mGood;
            set
            {
                if (mGood == value) return;
                mGood = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// In cents, like PremiumViewModel's prices.
        /// </summary>
        public int Price
        {
            get => mPrice;
            set
            {
                if (mPrice == value) return;
                mPrice = value;
                OnPropertyChanged();
            }
        }

        public string OrderNo
        {
            get => mOrderNo;
            set
            {
                if (mOrderNo == value) return;
                mOrderNo = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The WeChat code url of the current order; starts watching the order's status.
        /// </summary>
        public async Task<string> GetQRCode()
        {
            var url = await IoC.Get<Payment>().GetQRCode(OrderNo);
            TryStopTimer();
            mTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(2) };
            mTimer.Tick += Timer_Tick;
            mTimer.Start();
            return url;
        }

        public void TryStopTimer()
        {
            if (mTimer == null) return;
            mTimer.Stop();
            mTimer.Tick -= Timer_Tick;
            mTimer = null;
        }

        private async void Timer_Tick(object sender, EventArgs e)
        {
            var payment = IoC.Get<Payment>();
            await payment.GetOrderStatus();
            if (payment.Status == OrderStatus.OK && mTimer != null)
            {
                TryStopTimer();
                IoC.Get<PremiumViewModel>().SubPage = new PayResult();
            }
        }
    }
}
