/*
 * Extension that copies a SecureString into an ordinary managed string, and returns empty for
 * null.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace SYRERIX.Core
{
    public static class SecureStringHelpers
    {
        public static String Unsecure(this SecureString secureString)
        {
            if (secureString == null)
                return String.Empty;

            var unmanagedString = IntPtr.Zero;
            try
            {
                unmanagedString = Marshal.SecureStringToGlobalAllocUnicode(secureString);
                return Marshal.PtrToStringUni(unmanagedString);
            }
            finally
            {
                // Zeroes and frees the unmanaged copy whether or not the read succeeded, so only
                // the returned managed string still holds the text.
                Marshal.ZeroFreeGlobalAllocUnicode(unmanagedString);
            }
        }
    }
}
