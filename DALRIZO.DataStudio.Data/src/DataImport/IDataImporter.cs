/*
 * Contract for a file importer that reads a file into an import target and returns the resulting
 * data session. Its metadata describes how it is listed and offered to the user.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using DALRIZO.DataStudio.Data.Project;
using DALRIZO.DataStudio.Data.Project.Model;
using DALRIZO.DataStudio.Utilities;

namespace DALRIZO.DataStudio.Data.DataImport
{
    public interface IDataImporter
    {
        int OrderIndex { get; }
        string Name { get; }
        string FileType { get; }
        string FileExtention { get; }
        EFileSelectionMode FileSelectionMode { get; }
        bool OnlyInDebugMode { get; }
        /// <summary>
        /// The optional prefix is prepended to progress descriptions.
        /// </summary>
        Task<DataSession> ImportAsync(string filename, IImporterTarget target, CancellationToken token, IProgress<IDataProgress> progress, string progressDescriptionPrefix = "");
    }
}
