/*
 * COM-visible object that a WebBrowser exposes to page script; onLogged passes the script's string
 * straight to the callback given at construction.
 */
using System;
using System.Runtime.InteropServices;

namespace SYRERIX.Core
{
    [ComVisible(true)]
    public class JsContext
    {
        private Action<string> callback;

        public JsContext(Action<string> cb)
        {
            callback = cb;
        }

        public void onLogged(string message)
        {
            callback(message);
        }
    }
}
