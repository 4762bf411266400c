using System.Security;
using System.Text.RegularExpressions;

namespace SYRERIX.Core
{
    public static class Validator {
        public static bool IsPhoneNumber(this string str) {
            if (str == null) { return false; }
            // Anchored at both ends, so nothing may follow the number.
            // For example, "13812345678" matches as 1, 3, then nine digits.
            return Regex.IsMatch(str, @"^[1]+[3-8]+\d{9}$");
        }
        public static bool IsPassword(this SecureString str) {
            if (str == null) { return false; }
            // Length counts characters; 3 to 16 inclusive passes.
            return str.Length >= 3 && str.Length <= 16;
        }
        public static bool IsSMSCode(this string str) { 
            if (str == null) { return false; }
            // Exactly six digits, nothing else.
            return Regex.IsMatch(str, @"^\d{6}$");
        }
    }
}
