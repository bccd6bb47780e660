/*
 * Settings contract for export culture, CSV delimiter and export strings, filtered-value graph
 * mode and tag background, with writable last import and export folders.
 */
using System.Globalization;

namespace DALRIZO.DataStudio.Infrastructure
{
    public interface IDataStudioSettings
    {
        CultureInfo ExportCulture { get; }

        string ExportCsvDelimiter { get; }

        string ExportEmptyTimeOffsetData { get; }

        string ExportStatusOkData { get; }

        FilteredGraphMode FilterdValuesGraphMode { get; }

        bool ColorTagBackground { get; }

        string LastImportFolder { get; set; }

        string LastExportFolder { get; set; }
    }
}
