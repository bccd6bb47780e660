/*
 * Wraps one stored data session for display: the constructor starts loading the device name,
 * alias, record count, time period, sensor readings and configuration properties from the project
 * repository, and exposes the combined task as Completed. Each loader fetches in the background
 * and then applies its result on the UI task scheduler, either setting a property and raising
 * PropertyChanged or filling an observable collection. Most loaders log a faulted fetch through
 * the exception handler and leave their property unset instead of failing. The remaining public
 * methods hand tagging, export and alias changes to the repository for this session.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using DALRIZO.DataStudio.Data;
using DALRIZO.DataStudio.Data.DataExport;
using DALRIZO.DataStudio.Data.Project.Model;
using DALRIZO.DataStudio.Data.Project.Model.Query;
using DALRIZO.DataStudio.Utilities;
using Microsoft.Practices.Prism.ViewModel;
using DALRIZO.DataStudio.Utilities.Extensions;
using DALRIZO.DataStudio.Infrastructure;

namespace DALRIZO.DataStudio.Model
{
    public class Dataset : NotificationObject, ICompleatable
    {
        private IParameterValueTagController m_ParameterValueTagController;
        private readonly IProjectRepository m_ProjectRepository;
        private readonly DataSession m_DataSession;
        private readonly IApplicationResources m_ApplicationResources;
        private readonly IExceptionHandler m_ExceptionHandler;
        private readonly ILogger m_Logger;

        #region Constructors

        public Dataset(IProjectRepository projectRepository, DataSession dataSession, IApplicationResources applicationResources, IExceptionHandler exceptionHandler, ILogger logger)
        {
            m_ProjectRepository = projectRepository;
            m_DataSession = dataSession;
            m_ApplicationResources = applicationResources;
            m_ExceptionHandler = exceptionHandler;
            m_Logger = logger;

            // Both collections must exist before GetData starts, since its UI-scheduled
            // continuations add into them.
            Sensors = new ObservableCollection<SensorReadings>();
            ConfigurationProperties = new ObservableCollection<ConfigurationValue>();

            Completed = GetData();
        }

        #endregion Constructors

        internal DataSession DataSession
        {
            get { return m_DataSession; }
        }

        public Task Completed { get; private set; }
        public string Alias { get; private set; }
        public string Name { get; private set; }
        /// <summary>
        /// Not backed by a field and raises no change notification; it is recomputed from the
        /// session on every read. With GroupId 7 and an empty GroupDescription it yields "Recording
        /// group: 7"; with no GroupId it yields an empty string.
        /// </summary>
        public string Group
        {
            get
            {
                if (m_DataSession.GroupId != null)
                {
                   string description =  string.IsNullOrEmpty(m_DataSession.GroupDescription) ? m_DataSession.GroupId.Value.ToString() : m_DataSession.GroupDescription;
                   return string.Format("Recording group: {0}", description);
                }
                return string.Empty;
            }
        }
        public string Period { get; private set; }
        public string ShortPeriod { get; private set; }
        public int NumberOfRecords { get; private set; }

        /// <summary>
        /// Both AddTagOnRecords overloads tag records of this session only, either every record
        /// between the two timestamps or the listed record numbers; the RemoveTagOnRecords pair
        /// below mirrors them.
        /// </summary>
        public Task AddTagOnRecords(TagDefinition tag, DateTime fromTimestamp, DateTime toTimestamp)
        {
            return m_ProjectRepository.AddDataRecordTag(tag, m_DataSession.Id, fromTimestamp, toTimestamp);
        }

        public Task AddTagOnRecords(TagDefinition tag, IEnumerable<long> recordNumbers)
        {
            return m_ProjectRepository.AddDataRecordTag(tag, m_DataSession.Id, recordNumbers);
        }

        public Task RemoveTagOnRecords(TagDefinition tag, DateTime fromTimestamp, DateTime toTimestamp)
        {
            return m_ProjectRepository.RemoveTagsByDataSession(tag, m_DataSession.Id, fromTimestamp, toTimestamp);
        }

        public Task RemoveTagOnRecords(TagDefinition tag, IEnumerable<long> recordNumbers)
        {
            return m_ProjectRepository.RemoveTagsByDataSession(tag, m_DataSession.Id, recordNumbers);
        }

        /// <summary>
        /// The continuation passes the export task to LogTaskException, and the returned task
        /// ends in the same state as the export task.
        /// </summary>
        public Task ExportDataset(IDataExporter exporter, string filename, IProgress<IDataProgress> progress, System.Threading.CancellationToken token)
        {
            // The exporter reads from the repository's ExportSource and is given this session; the
            // progress reporter and cancellation token are handed through unchanged.
            return
                exporter.ExportDataAsync(m_ProjectRepository.ExportSource, m_DataSession, filename, token, progress)
                        .ContinueWith(t =>
                                      {
                                          m_ExceptionHandler.LogTaskException(t);
                                          return t;
                                      }).Unwrap();
        }

        public ObservableCollection<SensorReadings> Sensors { get; private set; }
        public ObservableCollection<ConfigurationValue> ConfigurationProperties { get; private set; }

        /// <summary>
        /// Writes the new alias onto the session and saves it; only after the save succeeds is the
        /// alias read back from the repository through GetAliasTask, which sets Alias and raises
        /// PropertyChanged.
        /// </summary>
        public Task UpdateAlias(string newAlias)
        {
            m_DataSession.Alias = newAlias;
            return
                m_ProjectRepository.UpdateDataSession(m_DataSession)
                                   .ContinueWith(t =>
                                                 {
                                                     // Returning the save task itself lets Unwrap finish
                                                     // the outer task in the same faulted or canceled
                                                     // state, and Alias is not reloaded.
                                                     if (t.IsFaulted || t.IsCanceled)
                                                     {
                                                         return t;
                                                     }
                                                     return GetAliasTask();
                                                 }).Unwrap();
        }

        /// <summary>
        /// Blocks on the repository tasks through Result and is called only from GetConfigTask. A
        /// missing device session yields an empty list. Rows are grouped by Id, so a property
        /// stored as several value rows becomes a single ConfigurationValue.
        /// </summary>
        private IList<ConfigurationValue> GetConfiguration()
        {
            var deviceSession = m_ProjectRepository.GetDeviceSession(m_DataSession.DeviceSession_id).Result;
            if (deviceSession == null)
            {
                return new List<ConfigurationValue>();
            }
            var configurationProperties = m_ProjectRepository.GetConfigurationPropertiesByDeviceSession(deviceSession).Result;
            var enumerable = configurationProperties.GroupBy(p => p.Id).Select(properties => CreateConfigurationProperty(properties));
            return enumerable.ToList();
        }

        /// <summary>
        /// All three loader methods are called here, so their fetches are in flight together and
        /// this only combines the tasks they return.
        /// </summary>
        private Task GetData()
        {
            return Task.Factory.WhenAll(GetSensorsTask(), GetConfigTask(),GetDatasetInfo());
        }

        /// <summary>
        /// The first continuation, given no scheduler, builds a SensorReadings per sensor session;
        /// the second runs on the UI scheduler and replaces the contents of Sensors. Neither checks
        /// for faults, so a failed lookup makes t.Result throw and the returned task ends faulted.
        /// </summary>
        private Task GetSensorsTask()
        {
            return
                m_ProjectRepository.GetSensorSessionByDataSessionId(m_DataSession.Id)

                                   .ContinueWith(t =>
                                       t.Result.Select(ss => new SensorReadings(m_ProjectRepository, ss, m_ApplicationResources)).
                                    ToList())

                                    .ContinueWith(t =>
                                    {
                                        Sensors.Clear();

                                        foreach (var sensorReadings in t.Result)
                                        {
                                            Sensors.Add(sensorReadings);
                                        }
                                    }, m_ApplicationResources.UiTaskScheduler);

        }

        /// <summary>
        /// GetAliasTask is also reused by UpdateAlias to refresh Alias after a save.
        /// </summary>
        private Task GetDatasetInfo()
        {
            return Task.Factory.WhenAll(GetNameTask(), GetAliasTask(), SetRecordCountTask(), GetTimePeriodTask());
        }

        /// <summary>
        /// The repository returns a start and end time, both converted to UTC. ShortPeriod joins
        /// the two dates in the current culture's short date format, while Period joins the full
        /// date-and-time strings.
        /// </summary>
        private Task GetTimePeriodTask()
        {
            return m_ProjectRepository.GetDataSetTimeperiod(m_DataSession.Id)
                                      .ContinueWith(t =>
                                      {
                                          // A fault is logged and swallowed, so this continuation
                                          // completes normally and Period and ShortPeriod stay
                                          // null; a canceled fetch is not checked and makes
                                          // t.Result throw.
                                          if (t.IsFaulted)
                                          {
                                              m_ExceptionHandler.LogTaskException(t);
                                              return;
                                          }
                                          var result = t.Result;
                                          ShortPeriod = string.Concat(result.Item1.ToUniversalTime().ToShortDateString(), " - ", result.Item2.ToUniversalTime().ToShortDateString());
                                          Period = string.Concat(result.Item1.ToUniversalTime(), " - ", result.Item2.ToUniversalTime());
                                          RaisePropertyChanged(() => Period);
                                          RaisePropertyChanged(() => ShortPeriod);
                                      }, m_ApplicationResources.UiTaskScheduler);
        }

        private Task SetRecordCountTask()
        {
            return
                m_ProjectRepository.GetRecordCountInDataSet(m_DataSession.Id)
                                   .ContinueWith(t =>
                                                 {
                                                     if (t.IsFaulted)
                                                     {
                                                         m_ExceptionHandler.LogTaskException(t);
                                                         return;
                                                     }
                                                     NumberOfRecords = t.Result;
                                                     RaisePropertyChanged(() => NumberOfRecords);
                                                 }, m_ApplicationResources.UiTaskScheduler);
        }

        /// <summary>
        /// Reads the alias from the repository rather than from the held session object, so the
        /// displayed value is the stored one.
        /// </summary>
        private Task GetAliasTask()
        {
            return
                GetDataSessionAlias(m_DataSession)
                .ContinueWith(t =>
                              {
                                  if (t.IsFaulted)
                                  {
                                      m_ExceptionHandler.LogTaskException(t);
                                      return;
                                  }
                                  Alias = t.Result;
                                  RaisePropertyChanged(() => Alias);
                              }, m_ApplicationResources.UiTaskScheduler);
        }

        /// <summary>
        /// If the lookup faults or returns no session, reading Result or Alias throws inside this
        /// continuation, so the returned task faults and GetAliasTask logs it.
        /// </summary>
        private Task<string> GetDataSessionAlias(DataSession dataSession)
        {
            return
                m_ProjectRepository.GetDataSession(dataSession.Id)
                                   .ContinueWith(t => t.Result.Alias);
        }

        private Task GetNameTask()
        {
            return
                GetDeviceName(m_DataSession)
                .ContinueWith(t =>
                              {
                                  if (t.IsFaulted)
                                  {
                                      m_ExceptionHandler.LogTaskException(t);
                                      return;
                                  }
                                  Name = t.Result;
                                  RaisePropertyChanged(() => Name);
                              }, m_ApplicationResources.UiTaskScheduler);
        }

        /// <summary>
        /// A faulted lookup is logged and becomes "Unknown", so GetNameTask's fault branch only
        /// sees errors thrown by this continuation, such as reading Description of a null device
        /// session.
        /// </summary>
        private Task<string> GetDeviceName(DataSession dataSession)
        {
            return
                m_ProjectRepository.GetDeviceSession(dataSession.DeviceSession_id)
                                   .ContinueWith(t =>
                                                 {
                                                     if (t.IsFaulted)
                                                     {
                                                         m_ExceptionHandler.LogTaskException(t);
                                                         return "Unknown";
                                                     }
                                                     return t.Result.Description;
                                                 });
        }

        /// <summary>
        /// Builds one entry from a group of rows sharing an Id; the descriptive fields and range
        /// come from the first row, which exists because GroupBy never yields an empty group, while
        /// Values merges every row.
        /// </summary>
        private ConfigurationValue CreateConfigurationProperty(IEnumerable<ConfigurationPropertyQueryResult> properties)
        {
            var first = properties.FirstOrDefault();
            var values = Format(properties);
            return new ConfigurationValue
                   {
                       Node = first.NodeDescription,
                       Category = first.CategoryDescription,
                       Description = first.ValueDescription,
                       Property = first.PropertyDescription,
                       RangeMax = first.RangeMax,
                       RangeMin = first.RangeMin,
                       Unit = first.Unit,
                       Values = values
                   };
        }

        /// <summary>
        /// Orders rows by ValueIndex, drops rows with no Value and splits each Value on ';' into
        /// one flat array: rows (ValueIndex 1, "c") and (ValueIndex 0, "a;b") give ["a", "b", "c"].
        /// The first row's lowercased format string and data type drive VariantTypeFormatter; with
        /// no format the raw strings are returned.
        /// </summary>
        private string[] Format(IEnumerable<ConfigurationPropertyQueryResult> properties)
        {
            var first = properties.FirstOrDefault();
            var values = properties.OrderBy(p => p.ValueIndex).Where(p => p.Value != null).SelectMany(p => p.Value.Split(';')).ToArray();
            try
            {
                var format = first.Format;
                return !string.IsNullOrEmpty(format) ? VariantTypeFormatter.Format(format.ToLowerInvariant(), first.DataType, values) : values;
            }
            catch (FormatException ex)
            {
                var msg = string.Format("Configuration Property Value Format Failure - {0}\n{1} - {2} - {3} - {4}: Format:  {5} Type: {6} Value: {7}", ex.Message, first.NodeDescription, first.CategoryDescription, first.PropertyDescription, first.ValueDescription, first.Format, first.DataType, first.Value);
                m_Logger.Warning(msg);
                return values;
            }
        }

        /// <summary>
        /// Adds to ConfigurationProperties without clearing it, unlike the sensor loader; it is
        /// started only from the constructor, when the collection is still empty.
        /// </summary>
        private Task GetConfigTask()
        {
            return
                Task.Factory.Do(() => GetConfiguration())

                    .ContinueWith(t =>
                    {

                        if (t.IsFaulted)
                        {
                            m_ExceptionHandler.LogTaskException(t);
                            return;
                        }

                        foreach (var configurationValue in t.Result)
                        {
                            ConfigurationProperties.Add(configurationValue);
                        }

                    }, m_ApplicationResources.UiTaskScheduler);
        }
    }
}
