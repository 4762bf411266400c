/*
 * Drives a purchase dialog for the goods returned by Api.Instance.GetGoods. GetGoods fills Goods
 * and stores each price as an integer count of hundredths. SelectCommand marks every good whose
 * Price equals the command parameter and copies its price and name into SelectedPrice and
 * SelectedName; it also sets IsPayable. PayCommand pays for the first selected good through the
 * Payment service from IoC. On success it puts a QRCodeViewer or a WebViewer into SubPage,
 * depending on IsCheckedWechat. SetWindow must be called before CloseCommand can close anything.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SYRERIX.User;
using SYRERIX.User.Models;

namespace SYRERIX.Core
{
    public class PremiumViewModel : BaseViewModel
    {
        private Window mWindow;

        private int captionHeight = 40;

        private bool isLoading;

        private int selectedPrice;

        private string selectedName;

        /// <summary>
        /// This starts true, so PaymentType.Wechat is chosen until the view clears it. Pay reads
        /// this flag twice: to pick the PaymentType and to choose which sub-page to show.
        /// </summary>
        private bool isCheckedWechat = true;

        private bool isPayable;

        /// <summary>
        /// The collection is created once and reused. GetGoods clears and refills this same
        /// instance instead of replacing it, so bindings to Goods keep pointing at the live list.
        /// </summary>
        private ObservableCollection<Good> goods = new ObservableCollection<Good>();

        private Page subPage;

        private RelayParameterizedCommand selectCommand;

        private RelayParameterizedCommand payCommand;

        private ICommand closeCommand;

        public int CaptionHeight
        {
            get
            {
                return this.captionHeight;
            }
            set
            {
                if (this.captionHeight == value)
                {
                    return;
                }

                this.captionHeight = value;
                this.OnPropertyChanged("CaptionHeight");
            }
        }

        public bool IsLoading
        {
            get
            {
                return this.isLoading;
            }
            set
            {
                if (this.isLoading == value)
                {
                    return;
                }

                this.isLoading = value;
                this.OnPropertyChanged("IsLoading");
            }
        }

        public int SelectedPrice
        {
            get
            {
                return this.selectedPrice;
            }

            set
            {
                if (this.selectedPrice == value)
                {
                    return;
                }

                this.selectedPrice = value;
                // YourChoice is computed from SelectedPrice and SelectedName, so a change to
                // either must raise YourChoice for the displayed text to refresh.
                this.OnPropertyChanged("YourChoice");
                this.OnPropertyChanged("SelectedPrice");
            }
        }

        public string SelectedName
        {
            get
            {
                return this.selectedName;
            }

            set
            {
                if (string.Equals(this.selectedName, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.selectedName = value;
                this.OnPropertyChanged("YourChoice");
                this.OnPropertyChanged("SelectedName");
            }
        }

        public bool IsCheckedWechat
        {
            get
            {
                return this.isCheckedWechat;
            }

            set
            {
                if (this.isCheckedWechat == value)
                {
                    return;
                }

                this.isCheckedWechat = value;
                this.OnPropertyChanged("IsCheckedWechat");
            }
        }

        public bool IsPayable
        {
            get
            {
                return this.isPayable;
            }

            set
            {
                if (this.isPayable == value)
                {
                    return;
                }

                this.isPayable = value;
                this.OnPropertyChanged("IsPayable");
            }
        }

        public ObservableCollection<Good> Goods
        {
            get
            {
                return this.goods;
            }

            set
            {
                if (object.Equals(this.Goods, value))
                {
                    return;
                }

                this.goods = value;
                this.OnPropertyChanged("SelectCommand");
                this.OnPropertyChanged("Goods");
            }
        }

        public string YourChoice
        {
            get
            {
                // SelectedPrice is stored in hundredths. Dividing by 100.0 is double division, not
                // integer division, so 1250 becomes 12.5 and 1999 becomes 19.99. The result is
                // formatted with the name into the localized YOURCHOICE template.
                return string.Format(Localization.Localize.Get("YOURCHOICE"), this.SelectedPrice / 100.0d, this.SelectedName);
            }
        }

        public Page SubPage
        {
            get
            {
                return this.subPage;
            }
            set
            {
                if (object.Equals(this.subPage, value))
                {
                    return;
                }

                this.subPage = value;
                this.OnPropertyChanged("SubPage");
            }
        }

        /// <summary>
        /// This is async void, so the view can fire it without awaiting, but callers cannot tell
        /// when Goods has finished loading.
        /// </summary>
        public async void GetGoods()
        {
            await this.RunCommand(() => this.IsLoading, async () =>
            {
                var result = await Api.Instance.GetGoods();

                // The list is emptied before the result is checked, so a failed request leaves
                // Goods empty rather than showing the previous set.
                this.Goods.Clear();

                if (result.IsOK())
                {
                    foreach (var good in result.Data.byteTypes)
                    {
                        // Each price is scaled to hundredths, so a price of 12.5 becomes 1250. If
                        // the product is fractional, Convert.ToInt32 rounds to the nearest integer
                        // instead of truncating, so a product just under 1999 still gives 1999.
                        // New entries start unselected.
                        this.Goods.Add(new Good()
                        {
                            Price = System.Convert.ToInt32(good.price * 100),
                            Name = good.word_number,
                            IsSelected = false,
                        });
                    }
                }
            });
        }

        public string Infomation
        {
            get
            {
                // The user's real name and remaining rewrite character count are read from the
                // shared User instance on every get. Nothing here raises a change for Infomation,
                // so new values appear only when the view reads the property again.
                return string.Format(Localization.Localize.Get("REWRITE_COUNT_INFO"), User.User.Instance.RealName, User.User.Instance.RewriteCharacterCount);
            }
        }

        public ICommand SelectCommand
        {
            get
            {
                // The command is created on first get and then cached, so every binding shares one
                // instance.
                return this.selectCommand ?? (this.selectCommand = new RelayParameterizedCommand(this.Select));
            }
        }

        private void Select(object commandParameter)
        {
            // The parameter must be a boxed int. Unboxing a string or any other numeric type
            // throws InvalidCastException, and null throws NullReferenceException.
            var price = (int)commandParameter;

            foreach (var good in this.Goods)
            {
                // Every good's flag is rewritten on each call, which clears the previous choice.
                // Matching is by price, so two goods with the same price are both selected and
                // SelectedName ends up as the later one's name.
                good.IsSelected = good.Price == price;
                if (good.Price == price)
                {
                    this.SelectedPrice = good.Price;
                    this.SelectedName = good.Name;
                    this.IsPayable = true;
                }
            }
        }

        public ICommand PayCommand
        {
            get
            {
                return this.payCommand ?? (this.payCommand = new RelayParameterizedCommand(this.Pay));
            }
        }

        private async void Pay(object commandParameter)
        {
            // Pay acts on the first good flagged IsSelected. With nothing selected it returns
            // before any payment starts or the loading state changes.
            var good = this.Goods.FirstOrDefault(item => item.IsSelected);

            if (good == null)
            {
                return;
            }

            // The lambda captures success and sets it; the code reads it only after RunCommand has
            // been awaited, which carries the payment outcome out of the wrapped work.
            bool success = false;

            var payment = IoC.Get<Payment>();

            await this.RunCommand(() => this.IsLoading, async () =>
            {
                // The good's name and its price in hundredths go to Payment.Pay. IsCheckedWechat
                // true selects PaymentType.Wechat, and false selects PaymentType.Alipay.
                bool result = await payment.Pay(good.Name, good.Price, this.IsCheckedWechat ? PaymentType.Wechat : PaymentType.Alipay);
                success = result;
            });

            // Only a true result replaces SubPage; otherwise the current sub-page stays as it was.
            if (success == true)
            {
                if (this.IsCheckedWechat)
                {
                    // A fresh viewer is created on each successful payment and placed in SubPage
                    // before ShowQRCode is called on it.
                    this.SubPage = new QRCodeViewer();
                    ((QRCodeViewer)(this.SubPage)).ShowQRCode();
                }
                else
                {
                    this.SubPage = new WebViewer();
                    var viewer = this.SubPage as WebViewer;
                    viewer.Show();
                }
            }
        }

        public ICommand CloseCommand
        {
            get
            {
                return this.closeCommand;
            }
            set
            {
                if (object.Equals(this.closeCommand, value))
                {
                    return;
                }

                this.closeCommand = value;
                this.OnPropertyChanged("CloseCommand");
            }
        }

        public PremiumViewModel()
        {
            // CloseCommand delegates to CloseWindow, which does nothing until SetWindow has
            // supplied a window.
            this.CloseCommand = new RelayCommand(this.CloseWindow);
        }

        /// <summary>
        /// This stores the window without raising PropertyChanged, unlike the setters above.
        /// </summary>
        public void SetWindow(Window window)
        {
            this.mWindow = window;
        }

        public void CloseWindow()
        {
            this.mWindow?.Close();
        }

        /// <summary>
        /// One purchasable list item. Price is in hundredths, and PriceReadable divides it back for
        /// display, so a Price of 1250 shows as "12.5".
        /// </summary>
        public class Good : BaseViewModel
        {
            private int price;

            private string name;

            private bool isSelected;

            public int Price
            {
                get
                {
                    return this.price;
                }
                set
                {
                    if (this.price == value)
                    {
                        return;
                    }

                    this.price = value;
                    // PriceReadable is derived from Price, so it is announced together with it.
                    this.OnPropertyChanged("PriceReadable");
                    this.OnPropertyChanged("Price");
                }
            }

            public string PriceReadable
            {
                get
                {
                    return string.Format("{0}", this.Price / 100.0d);
                }
            }

            public string Name
            {
                get
                {
                    return this.name;
                }

                set
                {
                    if (string.Equals(this.name, value, System.StringComparison.Ordinal))
                    {
                        return;
                    }

                    this.name = value;
                    this.OnPropertyChanged("Name");
                }
            }

            public bool IsSelected
            {
                get
                {
                    return this.isSelected;
                }

                set
                {
                    if (this.isSelected == value)
                    {
                        return;
                    }

                    this.isSelected = value;
                    this.OnPropertyChanged("IsSelected");
                }
            }
        }
    }
}
