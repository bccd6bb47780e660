/*
 * Exposes the header of one parameter series query result and builds its content lazily through
 * the subclass factory CreateParameterValues. The built content is held only by a weak reference,
 * so it can be garbage collected when no caller keeps it and is rebuilt on the next read of
 * Values, Completed or MaxDigits. Tag changes bypass that content and go to the project
 * repository, keyed by the query result Id, for a timestamp range or for explicit record numbers.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using DALRIZO.DataStudio.Data;
using DALRIZO.DataStudio.Data.Project.Model;
using DALRIZO.DataStudio.Data.Project.Model.Query;
using DALRIZO.DataStudio.Infrastructure;
using Microsoft.Practices.Prism.ViewModel;

namespace DALRIZO.DataStudio.Model {
    /// <summary>
    /// Represents the result of parameter series query and can return a lazy instantiated "ParameterValues" which represent the content 
    /// of the parameter series.
    /// </summary>
    public abstract class ParameterSeriesBase : NotificationObject {
        /// <summary>
        /// Source of every header property and of the Id used by all tag operations.
        /// </summary>
        protected DataHeaderQueryResult QueryResult;
        /// <summary>
        /// Null until Values is first read; afterwards points to the latest built content without
        /// keeping it alive.
        /// </summary>
        protected WeakReference WeakReference;
        protected readonly IProjectRepository ProjectRepository;
        protected readonly IApplicationResources ApplicationResources;

        protected ParameterSeriesBase(DataHeaderQueryResult queryResult, IProjectRepository projectRepository,
                                      IApplicationResources applicationResources) {
            QueryResult = queryResult;
            ProjectRepository = projectRepository;
            ApplicationResources = applicationResources;
        }

        public string SensorHeader {
            get { return QueryResult.SensorDescription; }
        }

        public string DeviceHeader {
            get { return QueryResult.DeviceDescription; }
        }

        public string Header {
            get { return QueryResult.Description; }
        }
        public string Unit {
            get { return QueryResult.Unit; }
        }
        public double? RangeMin {
            get { return QueryResult.RangeMin; }
        }
        public double? RangeMax {
            get { return QueryResult.RangeMax; }
        }

        /// <summary>
        /// Example: Header "Pressure" with Unit "bar" gives "Pressure [bar]"; a null, empty or
        /// whitespace Unit gives just the Header.
        /// </summary>
        public override string ToString() {
            if (string.IsNullOrWhiteSpace(Unit)) {
                return Header;
            }

            return string.Format("{0} [{1}]", Header, Unit);
        }

        public Task<ParameterValues> Completed {
            get { return Values.Completed; }
        }

        public CancellationToken CancellationToken { get; set; }

        /// <summary>
        /// If the earlier instance was collected, a new one is built, so two reads may return
        /// different objects.
        /// </summary>
        public ParameterValues Values {
            get { return GetValues(); }
        }

        public int MaxDigits {
            get { return Values.MaxDigits; }
        }

        protected abstract ParameterValues CreateParameterValues();

        private ParameterValues GetValues() {
            ParameterValues parameterValues;
            if (WeakReference != null) {
                // Target is read once into a local before the null test, since a second read could
                // return null if a collection happened between the two reads.
                if ((parameterValues = (ParameterValues)WeakReference.Target) != null) {
                    return parameterValues;
                }
            }

            parameterValues = CreateParameterValues();
            WeakReference = new WeakReference(parameterValues);
            return parameterValues;
        }

        public Task RemoveTag(TagDefinition tag, DateTime fromTimestamp, DateTime toTimestamp) {
            return ProjectRepository.RemoveTagsByParameterSession(tag, QueryResult.Id, fromTimestamp, toTimestamp);
        }

        public Task RemoveTag(TagDefinition tag, IEnumerable<long> recordNumbers){
            return ProjectRepository.RemoveTagsByParameterSession(tag, QueryResult.Id, recordNumbers);
        }

        public Task AddTag(TagDefinition tag, DateTime fromTimestamp, DateTime toTimestamp) {
            return ProjectRepository.AddParameterTag(tag, QueryResult.Id, fromTimestamp, toTimestamp);
        }

        public Task AddTag(TagDefinition tag, IEnumerable<long> recordNumbers) {
            return ProjectRepository.AddParameterTag(tag, QueryResult.Id, recordNumbers);
        }
    }
}
