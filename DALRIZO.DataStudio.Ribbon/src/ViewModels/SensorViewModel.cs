/*
 * Wraps a SensorReadings object for display. Description and image are read through on each
 * access, while the Parameters collection is taken once in the constructor. Tagging calls go
 * straight to the readings, either for a timestamp range or for a set of record numbers, and
 * return its tasks unchanged so callers can await completion.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;
using DALRIZO.DataStudio.Data.Project.Model;
using DALRIZO.DataStudio.Model;
using Microsoft.Practices.Prism.ViewModel;

namespace DALRIZO.DataStudio.Ribbon.ViewModels
{
    public class SensorViewModel : NotificationObject
    {
        private readonly SensorReadings m_SensorReadings;

        public SensorViewModel(SensorReadings sensorReadings)
        {
            m_SensorReadings = sensorReadings;
            // Parameters keeps the reference read here; if the readings later replace their
            // collection, this property still points at the earlier one.
            Parameters = m_SensorReadings.Parameters;
        }

        public string Description
        {
            // No change notification is raised here, so bindings only see a new description when
            // they read again.
            get { return m_SensorReadings.Description; }
        }

        public BitmapImage SensorImage
        {
            get { return m_SensorReadings.SensorImage; }
        }

        public ObservableCollection<ParameterSeries> Parameters { get; private set; }

        /// <summary>
        /// Both bounds are passed unchanged; how the range is treated is decided by SensorReadings.
        /// </summary>
        public Task RemoveTag(TagDefinition tag, System.DateTime fromTimestamp, System.DateTime toTimestamp)
        {
            return m_SensorReadings.RemoveTag(tag, fromTimestamp, toTimestamp);
        }

        public Task AddTag(TagDefinition tag, System.DateTime fromTimestamp, System.DateTime toTimestamp)
        {
            return m_SensorReadings.AddTag(tag, fromTimestamp, toTimestamp);
        }

        /// <summary>
        /// Record numbers are forwarded as given, without copying or checking for duplicates.
        /// </summary>
        public Task RemoveTag(TagDefinition tag, IEnumerable<long> recordNumbers)
        {
            return m_SensorReadings.RemoveTag(tag, recordNumbers);
        }

        public Task AddTag(TagDefinition tag, IEnumerable<long> recordNumbers)
        {
            return m_SensorReadings.AddTag(tag, recordNumbers);
        }
    }
}
