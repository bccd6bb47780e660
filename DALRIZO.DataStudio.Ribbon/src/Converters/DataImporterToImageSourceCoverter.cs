/*
 * Picks an icon URI for a data importer in WPF bindings: the two known importer types get their
 * own image, and anything else, null included, gets the generic import icon.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using DALRIZO.DataStudio.Data.DataImport;
using DALRIZO.DataStudio.Ribbon.Images;

namespace DALRIZO.DataStudio.Ribbon.Converters
{
    public class DataImporterToImageSourceCoverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var uri = "import-icon.png";

            if (value is RdcpDataImporter)
                uri = "rdcp600.png";

            // Tested after the first type check, so if a value matched both types the last icon
            // assigned would win.
            if (value is SeaguardDataImporter)
                uri = "seaguard.png";

            return ImageUri.GetImageUri(uri);
        }

        /// <summary>
        /// Returns the input unchanged rather than mapping an image back to an importer.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
