using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using torneTec.ProjectExperimentInternalLib5;

namespace torneTec.ProjectExperimentControls.ViewModel.Converter
{
  /// <summary>
  /// Converts text style enumeration values to font styles and back.
  /// </summary>
  /// <seealso cref="System.Windows.Data.IValueConverter" />
  [ValueConversion(typeof(bool), typeof(FontStyle))]
  public sealed class TextStyleEnumConverter : IValueConverter
  {
    /// <summary>
    /// Converts a text style enumeration value to a font style.
    /// </summary>
    /// <param name="value">The value produced by the binding source.</param>
    /// <param name="targetType">The type of the binding target property.</param>
    /// <param name="parameter">The converter parameter to use.</param>
    /// <param name="culture">The culture to use in the converter.</param>
    /// <returns>System.Object.</returns>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // Anything that is not a text style enum gives null instead of throwing.
      if (!(value is tagTextStyle))
      {
        return null;
      }

      var enumValue = (tagTextStyle)value;

      var result = FontStyles.Normal;
      if (((enumValue & tagTextStyle.dsTxItalic) == tagTextStyle.dsTxItalic))
      {
        result = FontStyles.Italic;
      }

      return result;
    }

    /// <summary>
    /// Converts a font style back to the text style enumeration.
    /// </summary>
    /// <param name="value">The value produced by the binding source.</param>
    /// <param name="targetType">The type of the binding target property.</param>
    /// <param name="parameter">The converter parameter to use.</param>
    /// <param name="culture">The culture to use in the converter.</param>
    /// <returns>System.Object.</returns>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      if (!(value is FontStyle))
      {
        return null;
      }

      var fontStyle = (FontStyle)value;
      var result = tagTextStyle.dsTxNone;
      if (fontStyle == FontStyles.Italic)
      {
        result |= tagTextStyle.dsTxItalic;
      }

      return result;
    }
  }
}
