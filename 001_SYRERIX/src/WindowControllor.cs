/*
 * Base class for ribbon entries that open a WPF window. Enter creates a new window of type T each
 * time and shows it modally, so it returns only after the window closes. CheckPolicy always allows
 * entry. WpfWindow_Closed is the hook for subclasses that react to closing.
 */
using System;
using System.Windows;
using System.Windows.Forms.Integration;

namespace SYRERIX
{
    public class WindowControllor<T> : Core.IRibbonControllor where T : Window, new()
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
            ElementHost.EnableModelessKeyboardInterop(window);
            window.Closed += WpfWindow_Closed;
            window.ShowDialog();
        }

        public virtual void WpfWindow_Closed(object sender, System.EventArgs e)
        {
        }

        public virtual void Dispose() { }

        public void Leave() { }
    }
   
}
