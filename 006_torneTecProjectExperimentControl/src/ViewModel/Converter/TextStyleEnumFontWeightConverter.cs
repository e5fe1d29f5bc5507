/*
 * Maps a tagTextStyle value to a WPF FontWeight and back using only the bold flag; either
 * direction returns null when the input has the wrong type.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using torneTec.ProjectExperimentInternalLib5;

namespace torneTec.ProjectExperimentControls.ViewModel.Converter
{
  [ValueConversion(typeof(bool), typeof(FontWeight))]
  public sealed class TextStyleEnumFontWeightConverter : IValueConverter
  {
    #region IValueConverter Members

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      if (!(value is tagTextStyle))
      {
        return null;
      }

      var enumValue = (tagTextStyle)value;

      var result = FontWeights.Normal;
      // Masking tests the bold bit alone, so a value with italic and bold set still yields Bold.
      if (((enumValue & tagTextStyle.dsTxBold) == tagTextStyle.dsTxBold))
      {
        result = FontWeights.Bold;
      }

      return result;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      if (!(value is FontWeight))
      {
        return null;
      }

      var fontWeight = (FontWeight)value;
      var result = tagTextStyle.dsTxNone;
      // Only exactly Bold maps back to dsTxBold; SemiBold or Black gives dsTxNone, and other style
      // bits are not restored.
      if (fontWeight == FontWeights.Bold)
      {
        result |= tagTextStyle.dsTxBold;
      }

      return result;
    }
    #endregion
  }
}
