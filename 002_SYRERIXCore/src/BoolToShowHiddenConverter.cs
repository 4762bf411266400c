/*
 * Maps true to Visible and false to Hidden, so a hidden element keeps its layout space. A
 * parameter that converts to true inverts the value first.
 */
using System;
using System.Globalization;
using System.Windows;

namespace SYRERIX.Core
{
    public class BoolToShowHiddenConverter : BaseConverter<BoolToShowHiddenConverter>
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var isShow = (bool)value;
            // For example, value false with parameter "True" gives Visible.
            if (parameter != null && System.Convert.ToBoolean(parameter))
                isShow = !isShow;
            return isShow ? Visibility.Visible : Visibility.Hidden;
        }

        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
