/*
 * Negates a bool in both directions, so it suits two-way bindings. A null or non-bool value makes
 * the cast throw.
 */
using System;
using System.Globalization;
using System.Windows;

namespace SYRERIX.Core
{
    public class BoolFlipConverter : BaseConverter<BoolFlipConverter>
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(bool)value;
        }

        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(bool)value;
        }
    }
}
