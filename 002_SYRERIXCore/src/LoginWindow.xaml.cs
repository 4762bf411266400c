/*
 * Login window bound to a LoginViewModel. It exposes the password box's SecureString through
 * IHavePassword and can switch its logo image. When its embedded WebBrowser finishes navigating,
 * the browser is made visible and switched to silent mode through COM. The document is queried as
 * a service provider for the underlying IWebBrowser2 object, and that object's Silent property is
 * then set by late-bound reflection.
 */
using SYRERIX.Localization;
using SYRERIX.User;
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace SYRERIX.Core
{
    /// <summary>
    /// Interaction logic for LoginWindow.xaml
    /// </summary>
    public partial class LoginWindow : Window, IHavePassword
    {
        LoginViewModel mViewModel;
        public LoginWindow()
        {
            InitializeComponent();
            // The view model receives this window so it can read SecurePassword through
            // IHavePassword.
            DataContext = mViewModel = new LoginViewModel(this);
        }

        public SecureString SecurePassword => InputPassword.SecurePassword;

        public void SetWordIcon()
        {
            Logo.Source = Icons.GetBmpi("logo3", "png");
        }
        private void WebViewer_Navigated(object sender, NavigationEventArgs e)
        {
            WebViewer.Visibility = Visibility.Visible;
            // Silent is applied after each navigation. SetSilent does nothing while Document is
            // not a service provider.
            SetSilent(WebViewer,true);
        }

        public static void SetSilent(WebBrowser browser, bool silent)
        {
            if (browser == null)
                throw new ArgumentNullException("browser");

            // get an IWebBrowser2 from the document
            IOleServiceProvider sp = browser.Document as IOleServiceProvider;
            if (sp != null)
            {
                Guid IID_IWebBrowserApp = new Guid("0002DF05-0000-0000-C000-000000000046");
                Guid IID_IWebBrowser2 = new Guid("D30C1661-CDAF-11d0-8A3E-00C04FC9E26E");

                object webBrowser;
                sp.QueryService(ref IID_IWebBrowserApp, ref IID_IWebBrowser2, out webBrowser);
                if (webBrowser != null)
                {
                    // Silent is a COM property, so it is set with PutDispProperty through
                    // IDispatch rather than a typed call. A value of true suppresses the browser's
                    // dialog boxes, such as script errors.
                    webBrowser.GetType().InvokeMember("Silent", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.PutDispProperty, null, webBrowser, new object[] { silent });
                }
            }
        }

        [ComImport, Guid("6D5140C1-7436-11CE-8034-00AA006009FA"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        interface IOleServiceProvider
        {
            [PreserveSig]
            int QueryService([In] ref Guid guidService, [In] ref Guid riid, [MarshalAs(UnmanagedType.IDispatch)] out object ppvObject);
        }
    }
}
