/*
 * Represents one sensor session and loads the parameter series recorded for it. The constructor
 * starts loading data headers by sensor session id and stores that task in Completed. The
 * continuation runs on the UI task scheduler, sets the sensor icon and adds to Parameters one
 * ParameterSeries per header, its type chosen by ParameterSeriesFactory. The tag methods forward
 * to the repository with this session's id, scoped either by a time range or by record numbers.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;
using DALRIZO.DataStudio.Data;
using DALRIZO.DataStudio.Data.Project.Model;
using DALRIZO.DataStudio.Data.Project.Model.Query;
using DALRIZO.DataStudio.Data.SensorParameter;
using DALRIZO.DataStudio.Infrastructure;
using DALRIZO.DataStudio.Utilities;
using System.Collections.Generic;
using Microsoft.Practices.Prism.ViewModel;

namespace DALRIZO.DataStudio.Model
{
    public class SensorReadings : NotificationObject, ICompleatable
    {
        readonly SensorSessionsView m_SensorSessionsView;
        readonly IApplicationResources m_ApplicationResources;
        readonly IProjectRepository m_ProjectRepository;
        ParameterSeriesFactory m_ParameterSeriesFactory;

        internal SensorReadings(IProjectRepository projectRepository, SensorSessionsView sensorSessionsView, IApplicationResources applicationResources)
        {
            m_ProjectRepository = projectRepository;
            m_SensorSessionsView = sensorSessionsView;
            m_ApplicationResources = applicationResources;
            // The factory passes this instance's repository and application resources to every
            // series it builds.
            m_ParameterSeriesFactory = new ParameterSeriesFactory(m_ProjectRepository, m_ApplicationResources);

            Parameters = new ObservableCollection<ParameterSeries>();

            // Parameters must exist before this call, because the loading continuation adds to it.
            Completed = GetParameterSeries();
        }

        /// <summary>
        /// An icon is produced only when the session has a node type id. A description equal to
        /// "SYSTEM PARAMETERS" after upper-casing selects the system parameter variant.
        /// </summary>
        private static bool TryGetSensorIcon(SensorSessionsView ss, out BitmapImage icon)
        {
            icon = null;

            if (ss.NodeTypeId.HasValue)
            {
                bool isSystemParameter = ss.Description.ToUpperInvariant().Equals("SYSTEM PARAMETERS");

                icon = SensorResource.GetSensorIcon32X32((int)ss.NodeTypeId.Value, ss.ProductNumber, ss.ProductName, isSystemParameter);
                return true;
            }

            return false;
        }

        public Task Completed { get; private set; }

        public ObservableCollection<ParameterSeries> Parameters { get; private set; }

        public string Description
        {
            get { return m_SensorSessionsView.Description; }
        }

        public BitmapImage SensorImage { get; private set; }

        public IDictionary<ParameterSeries, IDictionary<string, IPointStatiticResult>> Statistics { get; private set; }

        private void SetIcon()
        {
            BitmapImage icon;
            if (TryGetSensorIcon(m_SensorSessionsView, out icon))
            {
                SensorImage = icon;
            }
        }

        private Task GetParameterSeries()
        {
            // The continuation runs on the UI scheduler because it sets SensorImage and adds to
            // the observable Parameters collection.
            return m_ProjectRepository.GetDataHeadersBySensorSessionId(m_SensorSessionsView.Id)
                    .ContinueWith(t =>
                        {
                            // The icon is set before the result is read, so it is in place even
                            // when the header query failed.
                            SetIcon();

                            if (t.IsCompleted)
                            {
                                // t.Result rethrows a failed query, which faults Completed.
                                var result = t.Result;
                                // Series are first built into a list and then added one at a time,
                                // so Parameters raises one add notification per series.
                                var converteds = result.Select(p => m_ParameterSeriesFactory.CreateParameterSeries(p)).ToList();
                                converteds.ForEach(p => Parameters.Add(p));
                            }
                        },
                            m_ApplicationResources.UiTaskScheduler);
        }

        /// <summary>
        /// Time-range overloads pass fromTimestamp and toTimestamp to the repository together with
        /// this sensor session's id.
        /// </summary>
        public Task RemoveTag(TagDefinition tag, System.DateTime fromTimestamp, System.DateTime toTimestamp)
        {
            return m_ProjectRepository.RemoveTagsBySensorSession(tag, m_SensorSessionsView.Id, fromTimestamp, toTimestamp);
        }

        public Task AddTag(TagDefinition tag, System.DateTime fromTimestamp, System.DateTime toTimestamp)
        {   
            return m_ProjectRepository.AddSensorTag(tag, m_SensorSessionsView.Id, fromTimestamp, toTimestamp);
        }

        /// <summary>
        /// Record-number overloads target explicit records of this sensor session instead of a time
        /// range.
        /// </summary>
        public Task RemoveTag(TagDefinition tag, IEnumerable<long> recordNumbers)
        {
            return m_ProjectRepository.RemoveTagsBySensorSession (tag, m_SensorSessionsView.Id, recordNumbers);
        }

        public Task AddTag(TagDefinition tag, IEnumerable<long> recordNumbers)
        {
            return m_ProjectRepository.AddSensorTag(tag, m_SensorSessionsView.Id, recordNumbers);
        }
    }
}
