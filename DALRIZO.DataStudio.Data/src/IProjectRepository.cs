/*
 * Project database contract that combines tag storage, status resolution and disposal with queries
 * over data sessions, sensor sessions, parameters and configuration. Imports go through
 * ImportTarget and exports through ExportSource. Most members are asynchronous.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DALRIZO.DataStudio.Data.Application;
using DALRIZO.DataStudio.Data.Project;
using DALRIZO.DataStudio.Data.Project.Model;
using DALRIZO.DataStudio.Data.Project.Model.Query;
using System;
using System.Collections.ObjectModel;
using System.Threading;

namespace DALRIZO.DataStudio.Data
{
    public interface IProjectRepository : ITagRepository, IStatusResolver, IDisposable
    {
        /// <summary>
        /// A task that completes when the repository has finished initializing.
        /// </summary>
        Task Initializing { get; }
        ObservableCollection<DataSession> DataSets { get; }
        IImporterTarget ImportTarget { get; }
        IExportSource ExportSource { get; }
        Task UpdateProjectInformation(ProjectInfo projectInfo);
        /// <summary>
        /// Row count for the table mapped by T.
        /// </summary>
        Task<long> Count<T>();

        Task<int> GetRecordCountInDataSet(long dataSessionId);
        Task DeleteDataSessionAsync(DataSession dataSession);
        /// <summary>
        /// Returns the start and end of the session with the given id as a pair.
        /// </summary>
        Task<Tuple<DateTime, DateTime>> GetDataSetTimeperiod(long id);
        /// <summary>
        /// Takes a timeout that bounds the wait for running work to stop.
        /// </summary>
        void CancelWorkAndWait(TimeSpan timeout);

        Task<IList<ParameterValuesQueryResult>> GetParameterValues(CancellationToken token, long parameterSessionId);
        Task<IList<ParameterValuesQueryResult>> GetParameterValuesWithTags(CancellationToken token, long parameterSessionId);
        Task<IList<ValuesBySensorSessionQueryResult>> GetParameterValuesBySensorSessionId(long id);
        Task<IList<DataHeaderQueryResult>> GetDataHeadersBySensorSessionId(long id);
        Task<IList<SensorSessionsView>> GetSensorSessionByDataSessionId(long id);
        Task<IList<ParameterSessionValues>> GetParameterValuesByParameterSessionId(long id);
        Task<IList<ParametersByDataSessionIdQueryResult>> GetParametersByDataSessionId(long id);
        Task<DeviceSession> GetDeviceSession(long deviceSessionId);
        Task<IList<ConfigurationPropertyQueryResult>> GetConfigurationPropertiesByDeviceSession(DeviceSession deviceSession);
        /// <summary>
        /// True if any of the given parameter values carries the tag.
        /// </summary>
        Task<bool> IsAnyParameterValuesTagedWithTag(TagDefinition tag, IEnumerable<long> parameterValueIds);
        Task UpdateDataSession(DataSession dataSession);
        Task<DataSession> GetDataSession(long deviceSessionId);
        /// <summary>
        /// Compacts the project database.
        /// </summary>
        Task VacuumProject();
    }
}
