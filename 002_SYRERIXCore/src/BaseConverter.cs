using System;
using System.Globalization;
using System.Windows.Data;

namespace SYRERIX.Core
{
    /// <summary>
    /// Base for value converters that XAML can use directly as a markup extension, e.g.
    /// {local:BoolFlipConverter}, with no resource declaration.
    /// </summary>
    public abstract class BaseConverter<T> : System.Windows.Markup.MarkupExtension, IValueConverter
        where T : class, new()
    {
        #region Private
        /// <summary>
        /// One field per closed type T, shared by every XAML use of that converter. Derived
        /// converters must therefore keep no per-use state.
        /// </summary>
        private static T mConverter = null;
        #endregion
        #region IValueConverter
        /// <summary>
        /// Converts a value. 
        /// </summary>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        /// <param name="value">The value produced by the binding source.</param><param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        public abstract object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        /// <param name="value">The value that is produced by the binding target.</param><param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        public abstract object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
        #endregion
        #region MarkupExtension
        /// <summary>
        /// When implemented in a derived class, returns an object that is provided as the value of the target property for this markup extension.
        /// </summary>
        /// <returns>
        /// The object value to set on the property where the extension is applied.
        /// </returns>
        /// <param name="serviceProvider">Object that can provide services for the markup extension.</param>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Created on the first ProvideValue call and returned to every later one.
            return mConverter ?? (mConverter = new T());
        }
        #endregion
    }
}
