using System;
using System.Globalization;
using SYRERIX.User;

namespace SYRERIX.Core
{
    public class LoginTypeToChecked : BaseConverter<LoginTypeToChecked>
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var v = (LoginType)value;
            // Parameter "phone" checks for Phone; any other parameter, including null, checks
            // for SMS.
            var p = (string)parameter == "phone" ? LoginType.Phone : LoginType.SMS;
            return v == p;
        }

        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var v = (bool)value;
            // Checked with "sms" gives SMS, and checked with any other parameter gives Phone.
            // Unchecked gives the opposite mode.
            if ((string)parameter == "sms")
            {
                return v ? LoginType.SMS : LoginType.Phone;
            }
            else 
            {
                return v ? LoginType.Phone : LoginType.SMS;
            }
        }
    }
}
