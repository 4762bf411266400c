/*
 * Runs a single payment: Pay resets the state, places an order through Api, stores the returned
 * out_trade_no in OrderNo and copies the good, price and order number into the OrderViewModel
 * resolved from IoC. GetQRCode and GetAlipayEntry then fetch a payment entry for the stored
 * OrderNo, so Pay has to succeed first. GetOrderStatus asks the server for that order's status
 * under the IsLoading flag. When the order is paid, it refreshes the user and makes dependent view
 * models re-read their values. Each property raises a change notification only when its value
 * actually changes.
 */
using SYRERIX.User;
using SYRERIX.User.Models;
using System.Threading.Tasks;

namespace SYRERIX.Core
{
    /// <summary>
    /// 支付
    /// </summary>
    public class Payment : BaseViewModel
    {
        //支付类型
        private PaymentType mType;
        public PaymentType Type
        {
            get { return mType; }
            set
            {
                if (mType == value) return;
                mType = value;
                OnPropertyChanged();
            }
        }

        //订单号
        private string mOrderNo;
        public string OrderNo
        {
            get { return mOrderNo; }
            set
            {
                if (mOrderNo == value) return;
                mOrderNo = value;
                OnPropertyChanged();
            }
        }

        //支付状态
        private OrderStatus mStatus;
        public OrderStatus Status
        {
            get => mStatus;
            set
            {
                if (mStatus == value)
                    return;
                mStatus = value;
                OnPropertyChanged();
            }
        }
        //加载状态
        private bool mIsLoading;
        public bool IsLoading
        {
            get => mIsLoading;
            set
            {
                if (mIsLoading == value)
                    return;
                mIsLoading = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 开始支付
        /// 设置商品与价格，创建订单
        /// </summary>
        /// <param name="good"></param>
        /// <param name="price"></param>
        /// <returns></returns>
        public async Task<bool> Pay(string good, int price,PaymentType type)
        {
            // OrderNo and Status are cleared before the request, so a failed call leaves them
            // empty and None rather than holding the previous order's values.
            Type = type;
            //创建订单
            OrderNo = "";
            Status = OrderStatus.None;
            var result = await Api.Instance.RewritePlaceOrder(good, price);

            // On failure the method returns false before OrderNo is set, so OrderNo stays empty.
            if (!result.IsOK())
            {
                return false;
            }
            OrderNo =result.Data.out_trade_no;
            // The OrderViewModel taken from IoC is filled with the same good, price and order
            // number used for this order.
            var order= IoC.Get<OrderViewModel>();
                order.Good = good;
                order.Price = price;
                order.OrderNo = OrderNo;

             return true;
        }
         

        /// <summary>
        /// 获取支付二维码
        /// </summary>
        /// <param name="trade_no"></param>
        /// <returns></returns>
        public async Task<string> GetQRCode(string trade_no)
        {
            // The request uses the OrderNo property rather than the argument, and returns null
            // when the result is not OK.
            var result = await Api.Instance.WechatPay(OrderNo);
            if (!result.IsOK()) return null;
            return result.Data.wx_code_url;
        }
        /// <summary>
        /// 支付宝跳转
        /// </summary>
        /// <param name="trade_no"></param>
        /// <returns></returns>
        public async Task<string> GetAlipayEntry(string trade_no)
        {
            // Returns whatever AliPay yields for the current OrderNo, with no result check.
            return await Api.Instance.AliPay(OrderNo);
        }
        /// <summary>
        /// 获取订单服务器端支付状态
        /// </summary>
        /// <returns></returns>
        public async Task GetOrderStatus()
        {
            // RunCommand is given the IsLoading flag, which the view binds to while the status
            // request is running.
            await RunCommand(() => IsLoading, async () =>
             {
                 var result = await Api.Instance.GetOrderStatus(OrderNo);
                 // Only status 1 counts as paid; any other status or a failed call leaves Status
                 // as it was.
                 if (result.IsOK() && result.Data.status == 1)
                 {

                     Status = OrderStatus.OK;

                //刷新用户信息
                await User.User.Instance.UpdateInfo();
                // After UpdateInfo, the new rewrite count is copied and change events are raised
                // so pages bound to these values show the refreshed numbers.
                IoC.Get<RewriteViewModel>().RewriteCharacterCount = User.User.Instance.RewriteCharacterCount;
                     IoC.Get<PremiumViewModel>().OnPropertyChanged(nameof(PremiumViewModel.Infomation));
                     IoC.Get<WordProfileMainPageViewModel>().OnPropertyChanged(nameof(WordProfileMainPageViewModel.CharacterCount));
                }
             });
        }
    }
}
