using System;
using System.Data;
using System.Globalization;
using System.IO;

namespace DALRIZO.DataStudio.Utilities.Extensions
{
    public static class ValueExtensions
    {
        /// <summary>
        /// Parses invariant-culture text; empty or unparsable text gives null.
        /// </summary>
        public static double? ParseAsDoubleOrNull(this string value)
        {
            double result;
            return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : (double?)null;
        }

        /// <summary>
        /// Fixed-point text without exponent, up to 15 decimals, trailing zeros dropped.
        /// </summary>
        public static string ToFloatingPointString(this double value, IFormatProvider formatProvider)
        {
            return value.ToString("0.###############", formatProvider);
        }

        /// <summary>
        /// Minutes and seconds as "mm:ss"; whole hours count as minutes (1:15:00 gives "75:00").
        /// </summary>
        public static string ToMinSecString(this TimeSpan value)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0:00}:{1:00}", (int)value.TotalMinutes, Math.Abs(value.Seconds));
        }

        /// <summary>
        /// Replaces each character that a file name may not hold with '_'.
        /// </summary>
        public static string ToValidFilename(this string value)
        {
            foreach (char c in Path.GetInvalidFileNameChars())
                value = value.Replace(c, '_');
            return value;
        }

        public static int ExecuteNonQuery(this IDbConnection connection, string sql)
        {
            using (var command = connection.CreateCommand())
            {
                command.CommandText = sql;
                return command.ExecuteNonQuery();
            }
        }
    }
}
