/*
 * Combines several bound values into one brush. Each value goes through a shared
 * StatusToColorCoverter, and the worst result wins: red if any value maps to the error brush, else
 * yellow if any maps to the warning brush, else white.
 */
using System;
using System.Windows.Data;
using System.Linq;

namespace DALRIZO.DataStudio.Ribbon.Converters
{
  public class MultiStatusToColorConverter : IMultiValueConverter
  {
    /// <summary>
    /// Static and shared by every instance, so all results are compared against the same default
    /// brush objects.
    /// </summary>
    private static readonly StatusToColorCoverter s_StatusToColorConverter = new StatusToColorCoverter();

    public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      if (values == null)
        return null;

      var colors = values.Select(v => s_StatusToColorConverter.Convert(v, targetType, parameter, culture));

      return colors.FirstOrDefault(c => c.Equals(s_StatusToColorConverter.ErrorBrush)) ??
             colors.FirstOrDefault(c => c.Equals(s_StatusToColorConverter.WaringBrush)) ??
             s_StatusToColorConverter.OkBrush;
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
    {
      throw new NotImplementedException();
    }
  }
}
