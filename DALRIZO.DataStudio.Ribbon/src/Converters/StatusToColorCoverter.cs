/*
 * Maps status objects to brushes. A single StatusViewModel or IStatusElement gets a brush from its
 * level. A collection of StatusViewModel gets the worst brush among its items, found by calling
 * Convert on each item. Any value of another type gets OkBrush.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using DALRIZO.DataStudio.Data.Project.Model;
using DALRIZO.DataStudio.Ribbon.ViewModels;
using System.Collections.Generic;
using System.Globalization;

namespace DALRIZO.DataStudio.Ribbon.Converters
{
  public class StatusToColorCoverter : IValueConverter
  {
    public StatusToColorCoverter()
    {
      OkBrush = Brushes.White;
      WaringBrush = Brushes.Yellow;
      ErrorBrush = Brushes.Red;
    }

    public Brush OkBrush { get; set; }
    public Brush WaringBrush { get; set; }
    public Brush ErrorBrush { get; set; }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // A StatusViewModel whose Status is null skips this branch and is tried against the later
      // type checks.
      if (value is StatusViewModel && (value as StatusViewModel).Status != null)
      {
       	return GetStatusBrush((value as StatusViewModel).Status);
      }
      else if (value is IEnumerable<StatusViewModel>)
      {
        // if any has a warning => yellow
        // if any has an error => red
        // all ok => white

        bool hasWarning = false;
        bool hasError = false;

        foreach (StatusViewModel status in (value as IEnumerable<StatusViewModel>))
        {
          // Each result is compared by reference with the current brush properties, so an item
          // counts only if Convert returned that exact brush object. An empty collection leaves
          // both flags false and yields OkBrush.
          Brush brush = Convert(status, targetType, parameter, culture) as Brush;
          
          if (brush == ErrorBrush)
            hasError = true;

          if (brush == WaringBrush)
            hasWarning = true;
        }

        // The error check comes first, so one error outweighs any number of warnings.
        if (hasError)
          return ErrorBrush;

        if (hasWarning)
          return WaringBrush;
        else
          return OkBrush;
      }
      else if (value is IStatusElement)
      {
        return GetStatusBrush(value as IStatusElement);
      }
      else
        // return the OK if we don't know any better
        return OkBrush;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotImplementedException();
    }

    /// <summary>
    /// Level 0 gives OkBrush, any other level below 20 gives WaringBrush, and 20 or above gives
    /// ErrorBrush. For example, level 5 is yellow and level 20 is red with the default brushes.
    /// </summary>
    private object GetStatusBrush(IStatusElement status)
    {
      if (status.Level == 0)
      {
        return OkBrush;
      }
      else if (status.Level < 20)
      {
        return WaringBrush;
      }
      else
      {
        return ErrorBrush;
      }
    }
  }
}
