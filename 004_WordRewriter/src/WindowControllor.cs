/*
 * Controllers that open a WPF window of type T as a modal dialog each time they are entered. They
 * have no policy check and do nothing on Leave. Login additionally notifies the app after its
 * window closes.
 */
using SYRERIX.Core;
using System;
using System.Windows;
using System.Windows.Forms.Integration;

namespace WordRewriter
{
    
    public class WindowControllor<T> : IRibbonControllor where T : Window, new()
    {
        public virtual string Title { get; set; }
        public virtual string Name { get; set; }

        public virtual bool CheckPolicy()
        {
            return true;
        }

        public virtual void Enter()
        {
            var window = new T();
            // Lets the WPF window receive keyboard input while it is opened from the
            // WinForms-based add-in.
            ElementHost.EnableModelessKeyboardInterop(window);
            window.Closed += WpfWindow_Closed;
            window.ShowDialog();
        }

        public virtual void WpfWindow_Closed(object sender, EventArgs e)
        {
        }

        public virtual void Dispose()
        {
        }

        public void Leave()
        {
        }
    }

    public class Login : WindowControllor<LoginWindow>
    {
        public override void WpfWindow_Closed(object sender, EventArgs e)
        {
            base.WpfWindow_Closed(sender, e);

            // Lets the app replay any route that was parked while login was required.
            Globals.ThisAddIn.App.OnLogged();
        }

        public override void Enter()
        {
            var window = new LoginWindow();
            window.SetWordIcon();
            ElementHost.EnableModelessKeyboardInterop(window);
            window.Closed += WpfWindow_Closed;
            window.ShowDialog();
        }
    }
}
