/*
 * Turns status objects into display text: one status view model becomes "Source: description", a
 * sequence of them becomes one line each, and an IStatusElement supplies its own message.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Windows.Data;
using DALRIZO.DataStudio.Data.Project.Model;

namespace DALRIZO.DataStudio.Ribbon.Converters
{
    public class StatusToDescConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is ViewModels.StatusViewModel)
            {
                var statusVm = value as ViewModels.StatusViewModel;
                // A view model with no Status shows "Ok", e.g. Source "Logger" gives "Logger: Ok".
                var status = statusVm.Status != null ? statusVm.Status.Description : "Ok";
                return string.Format("{0}: {1}", statusVm.Source, status);
            }

            if (value is IEnumerable<ViewModels.StatusViewModel>)
            {
                var sb = new StringBuilder();
                foreach (var v in value as IEnumerable<ViewModels.StatusViewModel>)
                {
                    // Recurses into the single-item branch above for each element of the sequence.
                    sb.Append(Convert(v, targetType, parameter, culture).ToString());
                    sb.Append("\n");
                }

                // An empty sequence gives an empty string; otherwise the newline added after the
                // last line is trimmed.
                return sb.Length > 0 ? sb.ToString(0, sb.Length - 1) : string.Empty;
            }

            // An IStatusElement gives its status message; any other value, null included, gives an
            // empty string.
            var element = value as IStatusElement;
            return element != null ? element.GetStatusMessage() : string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only one-way bindings are supported; a two-way binding would throw here.
            throw new NotImplementedException();
        }
    }
}
