/*
 * Joins the descriptions of several bound values into one string, one line per value, formatting
 * each value through a StatusToDescConverter.
 */
using System;
using System.Globalization;
using System.Text;
using System.Windows.Data;

namespace DALRIZO.DataStudio.Ribbon.Converters
{
    public class MultiStatusToDescConverter : IMultiValueConverter
    {
        /// <summary>
        /// One static converter instance serves every call of every instance of this class.
        /// </summary>
        private static readonly StatusToDescConverter s_StatusToDescConverter = new StatusToDescConverter();

        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // A null array gives null rather than an empty string.
            if (values == null)
                return null;

            var sb = new StringBuilder();
            foreach (var v in values)
            {
                sb.Append(s_StatusToDescConverter.Convert(v, targetType, parameter, culture));
                sb.Append("\n");
            }

            // Trims the newline after the last value, e.g. "A: Ok" and "B: Ok" give "A: Ok\nB:
            // Ok"; with no values the length is 0, so at least one value is expected.
            return sb.ToString(0, sb.Length - 1);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
