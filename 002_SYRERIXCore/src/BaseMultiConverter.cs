using System;
using System.Globalization;
using System.Windows.Data;

namespace SYRERIX.Core
{
    /// <summary>
    /// Base for multi-value converters that XAML can use directly as a markup extension in a
    /// MultiBinding, e.g. Converter={local:TagCheckboxConverter}, with no resource declaration.
    /// </summary>
    public abstract class BaseMultiConverter<T> : System.Windows.Markup.MarkupExtension, IMultiValueConverter
        where T : class, new()
    {
        #region Private
        /// <summary>
        /// Static per closed type T, so each derived converter has its own cached instance,
        /// separate from BaseConverter's field. That instance is shared by every binding that names
        /// the converter, so derived classes must hold no per-binding state.
        /// </summary>
        private static T mConverter = null;
        #endregion
        #region IMultiValueConverter
        /// <summary>
        /// Converts source values to a value for the binding target. The data binding engine calls this method when it propagates the values from source bindings to the binding target.
        /// </summary>
        /// <returns>
        /// A converted value.If the method returns null, the valid null value is used.A return value of <see cref="T:System.Windows.DependencyProperty"/>.<see cref="F:System.Windows.DependencyProperty.UnsetValue"/> indicates that the converter did not produce a value, and that the binding will use the <see cref="P:System.Windows.Data.BindingBase.FallbackValue"/> if it is available, or else will use the default value.A return value of <see cref="T:System.Windows.Data.Binding"/>.<see cref="F:System.Windows.Data.Binding.DoNothing"/> indicates that the binding does not transfer the value or use the <see cref="P:System.Windows.Data.BindingBase.FallbackValue"/> or the default value.
        /// </returns>
        /// <param name="values">The array of values that the source bindings in the <see cref="T:System.Windows.Data.MultiBinding"/> produces. The value <see cref="F:System.Windows.DependencyProperty.UnsetValue"/> indicates that the source binding has no value to provide for conversion.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        public abstract object Convert(object[] values, Type targetType, object parameter, CultureInfo culture);
        /// <summary>
        /// Converts a binding target value to the source binding values.
        /// </summary>
        /// <returns>
        /// An array of values that have been converted from the target value back to the source values.
        /// </returns>
        /// <param name="value">The value that the binding target produces.</param>
        /// <param name="targetType">The array of types to convert to. The array length indicates the number and types of values that are suggested for the method to return.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        public abstract object[] ConvertBack(object value, Type[] targetType, object parameter, CultureInfo culture);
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
            // Created on the first ProvideValue call and reused for all later calls.
            return mConverter ?? (mConverter = new T());
        }
        #endregion
    }
}
