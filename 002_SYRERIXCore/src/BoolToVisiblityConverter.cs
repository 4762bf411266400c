/*
 * Maps true to Visible and false to Collapsed, so a hidden element gives up its layout space. A
 * parameter that converts to true inverts the value first.
 */
using System;
using System.Globalization;
using System.Windows;

namespace SYRERIX.Core
{
    public class BoolToVisiblityConverter : BaseConverter<BoolToVisiblityConverter>
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var isShow = (bool)value;
            // A string parameter other than "True" or "False" makes Convert.ToBoolean throw a
            // FormatException.
            if (parameter != null && System.Convert.ToBoolean(parameter))
                isShow = !isShow;
            return isShow ? Visibility.Visible : Visibility.Collapsed;
        }

        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
