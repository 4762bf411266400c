/*
 * Serves localized interface strings to XAML. Used as a markup extension, it hands back a TextUI
 * object whose read-only properties each look up one key through Localize.Get at the moment they
 * are read. Nothing is cached, so a binding shows whatever the localization layer returns for that
 * key when it last read the property. A language change reaches the screen only when
 * PropertyChanged is raised for the affected property name, which OnPropertyChanged does on
 * request.
 */
using System;
using System.ComponentModel;
using System.Windows.Markup;
using SYRERIX.Localization;

namespace SYRERIX.Core
{  public class TextUI : MarkupExtension, INotifyPropertyChanged
    {
        /// <summary>
        /// This cache belongs to each extension object. The first ProvideValue call creates a
        /// TextUI and later calls on the same extension return that one, while separate extension
        /// objects each create their own.
        /// </summary>
        private TextUI mInstance = null;

        /// <summary>
        /// Whatever consumes the returned value holds that new TextUI, not this extension, so
        /// change events must be raised on the returned object to reach its bindings.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return mInstance ?? (mInstance = new TextUI());
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Passing a property name such as "Login" makes listeners re-read that getter, which calls
        /// Localize.Get again. Under WPF binding rules, null or an empty name asks bindings to
        /// re-read every property.
        /// </summary>
        public void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
        public void Fire()
        {
        }


        /// <summary>
        /// Each getter below runs Localize.Get on every read and returns its result unchanged; what
        /// a missing key yields is decided by Localize, not by this class.
        /// </summary>
        public string Login { get { return Localize.Get("LOGIN"); } }
        public string Logout { get { return Localize.Get("LOGOUT"); } }
        public string Save { get { return Localize.Get("SAVE"); } }
        public string Profile { get { return Localize.Get("PROFILE"); } }

        public string SearchPicture { get { return Localize.Get("SEARCH_PIC"); } }
        public string SearchVideo { get { return Localize.Get("SEARCH_VIDEO"); } }
        public string SearchCases { get { return Localize.Get("SEARCH_CASES"); } }
        public string SearchMusic { get { return Localize.Get("SEARCH_MUSIC"); } }
        public string SearchSong { get { return Localize.Get("SEARCH_SONG"); } }
        public string SearchDoc { get { return Localize.Get("SEARCH_DOC"); } }

        public string LoginWithPhone { get { return Localize.Get("LOGIN_WITH_PHONE"); } }
        public string LoginWithSMS { get { return Localize.Get("LOGIN_WITH_SMS"); } }
        public string EnterPhone { get { return Localize.Get("ENTER_PHONENUMBER"); } }
        public string EnterPassword { get { return Localize.Get("ENTER_PASSWORD"); } }
        public string EnterSMSCode { get { return Localize.Get("ENTER_SMSCODE"); } }
        public string IAgree { get { return Localize.Get("AGREELEGAL"); } }
        public string TermsOfService { get { return Localize.Get("TERMSOFSERVICE"); } }
        public string PrivacyPolicy { get { return Localize.Get("PRIVACYPOLICY"); } }
        public string InvalidFormat { get { return Localize.Get("INVALID_FORMAT"); } }

        public string BackToList { get { return Localize.Get("BACK_TO_LIST"); } }


        public string InsertVideo { get { return Localize.Get("INSERT_VIDEO"); } }
        /// <summary>
        /// The property name and the key differ here, so renaming the entry in the localization
        /// data means updating IMPORT_TO, not anything named after the property.
        /// </summary>
        public string ImportToPPT { get { return Localize.Get("IMPORT_TO"); } }

        public string ReWrite { get { return Localize.Get("REWRITE"); } }
        public string OriginalText { get { return Localize.Get("ORIGINAL_TEXT"); } }
        public string ImportOriginal { get { return Localize.Get("IMPORT_ORIGINAL"); } }
        public string ImportRewritten { get { return Localize.Get("IMPORT_REWRITE"); } }
        public string RewrittenText { get { return Localize.Get("REWRITTEN_TEXT"); } }

        /// <summary>
        /// Profile and TextProfile read the same key, so both show the same text.
        /// </summary>
        public string TextProfile { get { return Localize.Get("PROFILE"); } }
        public string TextBrowsingHistory { get { return Localize.Get("BROWSER_HISTORY"); } }
        public string TextUsingHistory { get { return Localize.Get("USAGE_HISTORY"); } }

        public string TextChangePassword { get { return Localize.Get("CHANGE_PASSWORD"); } }
        public string EnterOriginalPassword { get { return Localize.Get("ENTER_ORIGINAL_PASSWORD"); } }
        public string EnterNewPassword { get { return Localize.Get("ENTER_NEW_PASSWORD"); } }
        public string EnterConfirmPassword { get { return Localize.Get("CONFIRM_PASSWORD"); } }
        public string OriginalPasswordMessage { get { return Localize.Get("ORIGINAL_PWD_WRONG"); } }
        public string NewPasswordMessage { get { return Localize.Get("NEW_PWD_WRONG"); } }
        public string ConfirmPasswordMessage { get { return Localize.Get("CONFIRM_PWD_WRONG"); } }

        public string UserInfo { get { return Localize.Get("PROFILE_INFO"); } }
        public string FullName { get { return Localize.Get("FULLNAME"); } }
        public string WeChat { get { return Localize.Get("WECHAT"); } }
        public string MobilePhone { get { return Localize.Get("MOBILE_PHONE"); } }
        public string VerifyCode { get { return Localize.Get("VERIFY_CODE"); } }
        /// <summary>
        /// Send reads the SENDING key, so its text comes from that entry rather than one named
        /// after the property.
        /// </summary>
        public string Send { get { return Localize.Get("SENDING"); } }


        public string SearchTitleOrComm { get { return Localize.Get("SEARCH_TITLE_COMM"); } }

        public string PrevPage { get { return Localize.Get("PREVPAGE"); } }
        public string NextPage { get { return Localize.Get("NEXTPAGE"); } }

        /// <summary>
        /// Comment reads DOCOMMENT, and Cancel, Memo and SearchKeyword below follow the same
        /// one-key-per-property pattern.
        /// </summary>
        public string Comment { get { return Localize.Get("DOCOMMENT"); } }
        public string Cancel { get { return Localize.Get("CANCEL"); } }
        public string Memo { get { return Localize.Get("MEMO"); } }
        public string SearchKeyword { get { return Localize.Get("SEARCH_KEYWORD"); } }

        public string Refresh { get { return Localize.Get("REFRESH"); } }

        public string AIRewrite { get { return Localize.Get("WORD_REWRITER"); } }

        public string Buy { get { return Localize.Get("BUY"); } }
        public string PlaceOrder { get { return Localize.Get("PLACE_ORDER"); } }
        public string Character { get { return Localize.Get("CHARACTER"); } }
        public string NeedPay { get { return Localize.Get("NEEDPAY"); } }
        public string Wechatapy { get { return Localize.Get("WECHATPAY"); } }
        public string Alipay { get { return Localize.Get("ALIPAY"); } }
        /// <summary>
        /// Keys from BUY through CONFIRMPAY are looked up one by one like the rest; a missing key
        /// only affects the property that reads it.
        /// </summary>
        public string ConfirmPayment { get { return Localize.Get("CONFIRMPAY"); } }

    }
}
