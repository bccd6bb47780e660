using System;

namespace DALRIZO.DataStudio.Data.DataImport
{
    /// <summary>
    /// An expected import failure, such as a damaged or unreadable source; DataImporterBase logs
    /// it as a warning and rolls the import back.
    /// </summary>
    public class ImportException : Exception
    {
        public ImportException(string message)
            : base(message)
        {
        }

        public ImportException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
