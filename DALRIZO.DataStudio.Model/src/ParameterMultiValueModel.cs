/*
 * Combines several ParameterValueModel entries into one model, keeping all of them in Values.
 * Record, sensor, status and tag fields are copied from the first entry, so the entries are
 * expected to share them.
 */
using System.Collections.Generic;
using System.Linq;
using DALRIZO.DataStudio.Data;
using DALRIZO.DataStudio.Data.Project.Model;

namespace DALRIZO.DataStudio.Model
{
    public class ParameterMultiValueModel : ParameterValueModelBase
    {
        public ParameterMultiValueModel(IProjectRepository projectRepository, string format, IEnumerable<ParameterValueModel> values)
            :base(projectRepository, format)
        {
            // First() throws on an empty sequence, so values must hold at least one entry.
            var first = values.First();

            // Values stores the sequence as passed; ToString enumerates it again on each call.
            Values = values;

            RecordNumberId = first.RecordNumberId;
            RecordNumber = first.RecordNumber;
            Timestamp = first.Timestamp;
            SensorOutputId = first.SensorOutputId;
            SensorDescription = first.SensorDescription;
            ParameterSessionId = first.ParameterSessionId;
            Status = first.Status;
            RecordStatus = first.RecordStatus;
            SensorOutputStatus = first.SensorOutputStatus;
            ParameterTags = first.ParameterTags;
            RecordTags = first.RecordTags;
            SensorTags = first.SensorTags;
            Tags = first.Tags;
        }

        public IEnumerable<ParameterValueModel> Values { get; private set; }

        /// <summary>
        /// One element is shown alone and two side by side. Longer lists show only the first and
        /// last with an ellipsis: for three elements formatted as 1, 2 and 3 the result is "1 ... 3
        /// " with a trailing space.
        /// </summary>
        public override string ToString()
        {
            var list = Values.ToList();
            var first = list.FirstOrDefault();
            var last = list.LastOrDefault();

            switch (list.Count)
            {
                case 1:
                    return first.ToString();
                case 2:
                    return string.Format("{0} {1}", first, last);
                default:
                    return string.Format("{0} ... {1} ", first, last);
            }
        }
    }
}
