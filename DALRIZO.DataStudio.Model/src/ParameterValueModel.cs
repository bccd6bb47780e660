/*
 * Models one stored parameter value, filled from a query result row. Status ids are resolved to
 * status elements through the repository, and tag ids are parsed and resolved to tag definitions.
 * ToString formats the value with the series format string when one is given, falling back to an
 * invariant rendering.
 */
using System.Globalization;
using System.Linq;
using DALRIZO.DataStudio.Data;
using DALRIZO.DataStudio.Data.Project.Model;
using DALRIZO.DataStudio.Data.Project.Model.Query;
using DALRIZO.Utilities;

namespace DALRIZO.DataStudio.Model
{
    public class ParameterValueModel : ParameterValueModelBase
    {
        public ParameterValueModel(IProjectRepository projectRepository, string format, ParameterValuesQueryResult queryResult)
            :base(projectRepository, format)
        {
            ArrayIndex = queryResult.ArrayIndex;
            Value = queryResult.Value;
            Id = queryResult.ParameterValueId;
            RecordNumberId = queryResult.DataRecordId;
            RecordNumber = queryResult.RecordNumber;
            Timestamp = queryResult.Timestamp;
            SensorOutputId = queryResult.SensorOutputId;
            SensorDescription = queryResult.SensorDescription;
            ParameterSessionId = queryResult.ParameterSession_id;
            Status = ProjectRepository.GetStatusElement(queryResult.ValueStatusId);
            RecordStatus = ProjectRepository.GetStatusElement(queryResult.RecordStatusId);
            SensorOutputStatus = ProjectRepository.GetStatusElement(queryResult.SensorOutputStatusId);
            // ParameterValueTags is a comma-separated id list: "3, 7" is split, trimmed and parsed
            // to 3 and 7 before ResolveTags. long.Parse throws on an empty or non-numeric entry,
            // so a trailing comma makes construction fail. A null list gives an empty tag list.
            ParameterTags = queryResult.ParameterValueTags == null ? 
                new System.Collections.Generic.List<TagDefinition>() : 
                ProjectRepository.ResolveTags(queryResult.ParameterValueTags.Split(',').Select(s => s.Trim()).Select(long.Parse)).ToList();
            // Tags starts as a copy of ParameterTags; the sensor and record tags are added to Tags only.
            Tags = new System.Collections.Generic.List<TagDefinition>(ParameterTags);
        }

        /// <summary>
        /// Null when the row has no array index; ParameterMultiValues sorts array elements by this
        /// value.
        /// </summary>
        public long? ArrayIndex { get; private set; }

        public double Value { get; private set; }

        public override string ToString()
        {
            // Sprintf runs with the invariant culture. A format string it rejects with a
            // FormatException falls through to the ToInvString fallback, as does a null or empty
            // format.
            if (!string.IsNullOrEmpty(m_Format))
            {
                try
                {
                    return FormatTools.Sprintf(m_Format, CultureInfo.InvariantCulture, Value);
                }
                catch (System.FormatException)
                {

                }
            }

            return Value.ToInvString();
        }
    }
}
