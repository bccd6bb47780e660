/*
 * Holds a project's datasets and imports data files into the project repository one file after
 * another. Datasets is built from the repository's DataSets, and CreateDataset turns each
 * DataSession into a Dataset through the injected factory. ImportDatasets chains one import task
 * per file, so each file starts only after the previous task has finished. Each import logs its
 * own faults through the exception handler and hands back a result or null, so a failed file does
 * not fault the chain. Deleting a dataset goes straight to the repository through its data
 * session.
 */
using System.Collections.ObjectModel;
using DALRIZO.DataStudio.Data;
using DALRIZO.DataStudio.Data.DataImport;
using DALRIZO.DataStudio.Data.Project.Model;
using DALRIZO.DataStudio.Infrastructure;
using DALRIZO.DataStudio.Utilities;
using DALRIZO.DataStudio.Utilities.Classes;
using System.Collections.Generic;
using Microsoft.Practices.Prism.ViewModel;
using System;
using System.Threading.Tasks;
using System.Threading;

namespace DALRIZO.DataStudio.Model
{
    public class DataStudioProject : NotificationObject
    {
        readonly IExceptionHandler m_ExceptionHandler;
        readonly IProjectRepository m_ProjectRepository;
        readonly IApplicationResources m_ApplicationResources;
        readonly IEnumerable<IPointStatisticProvider> m_StatisticProviders;
        readonly Func<IProjectRepository, DataSession, Dataset> m_DatasetFactory;

        public DataStudioProject(
           IProjectRepository projectRepository,
           Func<IProjectRepository, DataSession, Dataset> datasetFactory,
           IEnumerable<IPointStatisticProvider> statisticProviders,
           IApplicationResources applicationResources,
           IExceptionHandler exceptionHandler)
        {
            m_ProjectRepository = projectRepository;
            m_DatasetFactory = datasetFactory;
            m_ApplicationResources = applicationResources;
            m_StatisticProviders = statisticProviders;
            m_ExceptionHandler = exceptionHandler;

            // The collection is given the repository's DataSets and CreateDataset, which builds
            // each Dataset with this project's repository.
            Datasets = new ObservableViewModelCollection<Dataset, DataSession>(m_ProjectRepository.DataSets, CreateDataset);
        }

        public string Name { get; set; }

        public DateTime Timestamp { get; set; }

        public ObservableCollection<Dataset> Datasets { get; private set; }

        public ObservableCollection<Tag> Tags { get; private set; }




        /// <summary>
        /// Returns the task of the last file in the chain, or null when filenames is empty. With
        /// three files, file 1 starts at once, file 2 runs in a continuation of file 1's task, and
        /// file 3 in a continuation of file 2's, with prefixes "File 1 of 3 - " through "File 3 of
        /// 3 - ".
        /// </summary>
        public Task ImportDatasets(IDataImporter importer, string[] filenames, IProgress<IDataProgress> progress, CancellationToken token)
        {
            Task previousTask = null;

            for (int i = 0; i < filenames.Length; i++)
            {
                // filename and prefix are declared inside the loop, so each continuation captures
                // its own values rather than those of the last iteration.
                var filename = filenames[i];
                var prefix = GetProgressDescriptionPrefix(i + 1, filenames.Length);

                if (previousTask == null)
                {
                    previousTask = ImportDataset(importer, filename, token, progress, prefix);
                }
                else
                {
                    // Wait(token) blocks the continuation until that file's import ends, so the
                    // next link starts only after it. LongRunning keeps this blocking off the
                    // default pool threads, and NotOnCanceled cancels every later link once one
                    // step is canceled.
                    previousTask = previousTask.ContinueWith(t => ImportDataset(importer, filename, token, progress, prefix).Wait(token), token, TaskContinuationOptions.LongRunning | TaskContinuationOptions.NotOnCanceled, TaskScheduler.Default);
                }
            }

            return previousTask;
        }

        /// <summary>
        /// Builds the label placed before each progress message; current is 1-based, so the first
        /// of two files gives "File 1 of 2 - ".
        /// </summary>
        private static string GetProgressDescriptionPrefix(int current, int total)
        {
            return string.Format("File {0} of {1} - ", current, total);
        }

        public Task DeleteDataset(Dataset dataset)
        {
            return m_ProjectRepository.DeleteDataSessionAsync(dataset.DataSession);
        }

        /// <summary>
        /// Imports one file into the repository's ImportTarget. The continuation logs a faulted
        /// import and yields the importer's result only on RanToCompletion, otherwise null.
        /// </summary>
        private Task ImportDataset(IDataImporter importer, string filename, CancellationToken token, IProgress<IDataProgress> progress, string progressDescriptionPrefix)
        {
            return importer.ImportAsync(filename, m_ProjectRepository.ImportTarget, token, progress, progressDescriptionPrefix).ContinueWith(t =>
                                                                                                                                                {
                                                                                                                                                    if (t.IsFaulted)
                                                                                                                                                    {
                                                                                                                                                        m_ExceptionHandler.LogTaskException(t);
                                                                                                                                                    }

                                                                                                                                                    return t.Status == TaskStatus.RanToCompletion ? t.Result : null;
                                                                                                                                                },
                                                                                                                                            token);
        }

        /// <summary>
        /// Passed to the Datasets collection so each DataSession becomes a Dataset sharing this
        /// project's repository.
        /// </summary>
        private Dataset CreateDataset(DataSession dataSession)
        {
            return m_DatasetFactory(m_ProjectRepository, dataSession);

        }
    }
}
