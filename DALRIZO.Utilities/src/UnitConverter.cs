/*
 * Formats a byte count as a readable size in binary units, where each step is 1024, with two
 * decimals in the current culture.
 */
using System.Globalization;

namespace DALRIZO.Utilities
{
    public static class UnitConverter
    {
        public static string IntToByteString(long bytes)
        {
             // Negative counts also land in this branch and print as plain bytes.
             if (bytes < 1024)
             { //if less than 1 KB
                 return bytes.ToString(CultureInfo.CurrentCulture) + " bytes";
             }
             else if (bytes < 1024 * 1024)
             { //if less than 1 MB
                 // For example, 1536 gives "1.50 KB"; the decimal separator depends on the current
                 // culture.
                 double kb = (double)bytes / 1024;
                 return kb.ToString("F2", CultureInfo.CurrentCulture) + " KB";
             }
             else if (bytes < 1024 * 1024 * 1024)
             { // if less than 1 GB
                 double mb = (double)bytes / (1024 * 1024);
                 return mb.ToString("F2", CultureInfo.CurrentCulture) + " MB";
             }
             else if (bytes < 1024L * 1024L * 1024L * 1024L)
             { //if less than 1 TB
                 double gb = (double)bytes / (1024 * 1024 * 1024);
                 return gb.ToString("F2", CultureInfo.CurrentCulture) + " GB";
             }
             else
             { //if more than 1 TB
                 // The 1024L factors keep the product in long. For example, 2199023255552 gives
                 // "2.00 TB".
                 double tb = (double)bytes / (1024L * 1024L * 1024L * 1024L);
                 return tb.ToString("F2", CultureInfo.CurrentCulture) + " TB";
             }
        }
    }
}
