using System;
using System.Windows;
using System.Windows.Data;

namespace torneTec.ProjectExperimentControls.ViewModel.Converter
{
  /// <summary>
  /// Converts enum to Boolean
  /// </summary>
  /// <seealso cref="System.Windows.Data.IValueConverter" />
  public class EnumBooleanConverter : IValueConverter
  {
    /// <summary>
    /// Converts Enum to Boolean
    /// </summary>
    /// <param name="value">The value produced by the binding source.</param>
    /// <param name="targetType">The type of the binding target property.</param>
    /// <param name="parameter">The converter parameter to use.</param>
    /// <param name="culture">The culture to use in the converter.</param>
    /// <returns></returns>
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      object resultValue = DependencyProperty.UnsetValue;

      var strValue = parameter as string;

      if (strValue != null)
      {
        if (Enum.IsDefined(value.GetType(), value))
        {
          // Enum.Parse throws if the parameter names no member of the enum.
          resultValue = Enum.Parse(value.GetType(), strValue);
        }
      }

      return resultValue.Equals(value);
    }

    /// <summary>
    /// Converts Boolean to enum
    /// </summary>
    /// <param name="value">The value produced by the binding source.</param>
    /// <param name="targetType">The type of the binding target property.</param>
    /// <param name="parameter">The converter parameter to use.</param>
    /// <param name="culture">The culture to use in the converter.</param>
    /// <returns></returns>
    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      object result = Binding.DoNothing;

      // Unchecking returns DoNothing, so only the button that becomes checked writes its enum
      // value back.
      if (value != null && parameter != null && value.Equals(true))
      {
        var strValue = parameter as string;

        if (strValue != null)
        {
          result = Enum.Parse(targetType, strValue);
        }
      }

      return result;
    }
  }
}
