using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

using torneTec.ProjectExperimentInternalLib5;

namespace torneTec.ProjectExperimentControls.ViewModel.Converter
{
  /// <summary>
  /// Converts color enumeration values to brushes and back.
  /// </summary>
  /// <seealso cref="System.Windows.Data.IValueConverter" />
  [ValueConversion(typeof(bool), typeof(tagColorValue))]
  public sealed class ColorToEnumConverter : IValueConverter
  {
    /// <summary>
    /// Converts a color enumeration value to a brush.
    /// </summary>
    /// <param name="value">The value produced by the binding source.</param>
    /// <param name="targetType">The type of the binding target property.</param>
    /// <param name="parameter">The converter parameter to use.</param>
    /// <param name="culture">The culture to use in the converter.</param>
    /// <returns>System.Object.</returns>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // Values that are not colour enums, or not listed below, show in the system window-text
      // colour.
      Brush result = SystemColors.WindowTextBrush;

      if (value is tagColorValue colorValue)
      {
        switch (colorValue)
        {
          case tagColorValue.dsClrBlack:
            result = Brushes.Black; break;
          case tagColorValue.dsClrRed:
            result = Brushes.Red; break;
          case tagColorValue.dsClrGreen:
            result = Brushes.Green; break;
          case tagColorValue.dsClrBlue:
            result = Brushes.Blue; break;
          case tagColorValue.dsClrYellow:
            result = Brushes.Yellow; break;
          case tagColorValue.dsClrWhite:
            result = Brushes.White; break;
          case tagColorValue.dsClrLightGray:
            result = Brushes.LightGray; break;
          case tagColorValue.dsClrGray:
            result = Brushes.Gray; break;
        }
      }

      return result;
    }

    /// <summary>
    /// Converts Brush to Enum
    /// </summary>
    /// <param name="value">The value produced by the binding source.</param>
    /// <param name="targetType">The type of the binding target property.</param>
    /// <param name="parameter">The converter parameter to use.</param>
    /// <param name="culture">The culture to use in the converter.</param>
    /// <returns>Enum type.</returns>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // Only the shared Brushes instances are recognised; any other brush, including a new brush
      // of the same colour, maps to the enum's default value.
      var result = default(tagColorValue);
      if (value is Brush brush)
      {
        if (Equals(brush, Brushes.Black))
          result = tagColorValue.dsClrBlack;
        else if (Equals(brush, Brushes.Red))
          result = tagColorValue.dsClrRed;
        else if (Equals(brush, Brushes.Green))
          result = tagColorValue.dsClrGreen;
        else if (Equals(brush, Brushes.Blue))
          result = tagColorValue.dsClrBlue;
        else if (Equals(brush, Brushes.Yellow))
          result = tagColorValue.dsClrYellow;
        else if (Equals(brush, Brushes.White))
          result = tagColorValue.dsClrWhite;
        else if (Equals(brush, Brushes.LightGray))
          result = tagColorValue.dsClrLightGray;
        else if (Equals(brush, Brushes.Gray))
          result = tagColorValue.dsClrGray;
      }

      return result;
    }
  }
}
