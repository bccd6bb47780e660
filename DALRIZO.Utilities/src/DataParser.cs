/*
 * Parses text as an int or a double using the invariant culture, so "1.5" reads the same on every
 * machine. On failure the out value becomes the caller's default and false is returned.
 */
using System.Globalization;

namespace DALRIZO.Utilities
{
    public static class DataParser
    {
        public static bool Parse(
            string value,
            int defaultValue,
            out int result)
        {
            bool ok = int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result);

            if (ok == false)
            {
                // Replaces the zero that TryParse leaves in result when parsing fails.
                result = defaultValue;
            }

            return ok;
        }

        public static bool Parse(
            string value,
            double defaultValue,
            out double result)
        {
            bool ok = double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result);

            if (ok == false)
            {
                result = defaultValue;
            }

            return ok;
        }
    }
}
