/*
 * Multi-value converter that passes the bound values to the target as one object array. The
 * reverse direction is not supported.
 */
using System;
using System.Globalization;

namespace SYRERIX.Core
{
    public class TagCheckboxConverter : BaseMultiConverter<TagCheckboxConverter>
    {
        public override object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // A new array is returned on each call, so the result never shares the array that the
            // binding passed in.
            object[] intputObjectList = new object[values.Length];
            values.CopyTo(intputObjectList, 0);
            return intputObjectList;
        }

        public override object[] ConvertBack(object value, Type[] targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
