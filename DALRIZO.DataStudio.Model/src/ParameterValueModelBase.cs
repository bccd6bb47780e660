/*
 * Shared base for single and grouped parameter value models. It keeps the repository and format
 * string for subclasses and exposes the record, sensor, status and tag fields they fill in. The
 * identity and status setters are protected, so only derived constructors fill them. Tag lists and
 * the include and exclude flags stay publicly settable.
 */
using System;
using System.Collections.Generic;
using DALRIZO.DataStudio.Data;
using DALRIZO.DataStudio.Data.Project.Model;

namespace DALRIZO.DataStudio.Model
{
    public abstract class ParameterValueModelBase
    {
        protected readonly IProjectRepository ProjectRepository;
        protected readonly string m_Format;

        protected ParameterValueModelBase(IProjectRepository projectRepository, string format)
        {
            ProjectRepository = projectRepository;
            m_Format = format;
        }

        public long Id { get; protected set; }

        public long RecordNumberId { get; protected set; }

        public long RecordNumber { get; protected set; }

        public DateTime Timestamp { get; protected set; }

        public IStatusElement Status { get; protected set; }

        public IStatusElement RecordStatus { get; protected set; }

        public IStatusElement SensorOutputStatus { get; protected set; }

        public long SensorOutputId { get; protected set; }

        public string SensorDescription { get; protected set; }

        /// <summary>
        /// Virtual so a derived model can compute the flag instead of storing it.
        /// </summary>
        public virtual bool ContainsExcludeTag { get; set; }

        public virtual bool ContainsIncludeTag { get; set; }

        /// <summary>
        /// Internal, so only code in this assembly reads or sets the parameter session id;
        /// ParameterMultiValueModel copies it from its first entry.
        /// </summary>
        internal long ParameterSessionId { get; set; }

        public IList<TagDefinition> Tags { get; set; }

        public IList<TagDefinition> ParameterTags { get; set; }

        public IList<TagDefinition> RecordTags { get; set; }
        public IList<TagDefinition> SensorTags { get; set; }
    }
}
