/*
 * Holds a progress message and an optional percentage, which may be null.
 */
using DALRIZO.DataStudio.Data.Project.Model;

namespace DALRIZO.DataStudio.Data
{
    public class DataProgress : IDataProgress
    {
        #region IImportProgress

        public string Message { get; set; }

        public double? Percent { get; set; }

        #endregion
    }
}
