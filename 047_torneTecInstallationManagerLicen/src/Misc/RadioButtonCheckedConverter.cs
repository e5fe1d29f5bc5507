using System;
using System.Globalization;
using System.Windows.Data;

namespace torneTec.InstallationManager.Licensing.Misc
{
    /// <summary>
    /// This converter tells a radio button whether or not it is checked.
    /// </summary>
    public class RadioButtonCheckedConverter : IValueConverter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RadioButtonCheckedConverter"/> class.
        /// </summary>
        public RadioButtonCheckedConverter()
        {
        }

        #region IValueConverter Members

        /// <summary>
        /// Converts a value. 
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns <see langword="null"/>, the valid null value is used.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // True only when the bound value equals this button's parameter, so exactly one button
            // of a group shows as checked; a null value checks none.
            return value != null && value.Equals(parameter);
        }

        /// <summary>
        /// Converts a value. 
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns <see langword="null"/>, the valid null value is used.
        /// </returns>
        public object ConvertBack(
            object value, Type targetType, object parameter, CultureInfo culture
        )
        {
            // An unchecked button must not write back, or clearing one button would overwrite the
            // value that the newly checked button just set.
            if(value == null || !value.Equals(true))
            {
                return Binding.DoNothing;
            }
            // The checked button pushes its own parameter back as the new source value.
            return parameter;
        }

        #endregion
    }
}
