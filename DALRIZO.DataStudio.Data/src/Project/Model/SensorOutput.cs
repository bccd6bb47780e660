/*
 * Saves one sensor's output for a data record and all data hanging off it. PopulateAndPersist
 * takes a new id, resolves the status and sensor session, inserts the row, then adds a tag link
 * chosen by the status level and the sensor's parameter values. Children are written only after
 * the row itself, because each one refers to this object's Id. The caller must set DataRecord_id
 * before the call, since this class never assigns it.
 */
using System.Globalization;
using DALRIZO.DataStudio.DataAccess.PetaPoco;

namespace DALRIZO.DataStudio.Data.Project.Model
{
    /// <summary>
    /// DALRIZO.DataStudio.Data.Project.Model.SensorOutput Class
    /// </summary>
    [ExplicitColumns]
	public class SensorOutput
	{
        #region Properties
		/// <summary>
		/// Get/Sets the Id
		/// </summary>
        [Column]
        public long Id { get; set; }

		/// <summary>
		/// Get/Sets the TimeOffset
		/// </summary>
        [Column]
        public double? TimeOffset { get; set; }

		/// <summary>
		/// Get/Sets the SensorSession_id
		/// </summary>
        [Column]
        public long SensorSession_id { get; set; }

		/// <summary>
		/// Get/Sets the DataRecord_id
		/// </summary>
        [Column]
        public long DataRecord_id { get; set; }

		/// <summary>
		/// Get/Sets the StatusElement_id
		/// </summary>
        [Column]
        public long? StatusElement_id { get; set; }
        #endregion

        public void PopulateAndPersist(
            IImporterTarget repos, 
            IImportSessionCache cache, 
            DataSession dataSession, 
            Realtime.RTOutSchema.DataNode dataNode,
            Realtime.RTConfigSchema.Config config)
        {
            Id = repos.GetNextId<SensorOutput>();
            // TimeOffset is stored as null when the node does not mark it as specified, rather
            // than as the default 0.
            TimeOffset = dataNode.TimeOffsetSpecified ? dataNode.TimeOffset : (double?)null;
            StatusElement_id = cache.GetStatusId(dataNode.StatusCode);

            var sensorSession = repos.GetSensorSession(cache, dataNode, dataSession, config);
            SensorSession_id = sensorSession.Id;

            // DataRecord_id is written as it stands; if the caller left it unset, 0 is stored.
            repos.Insert<SensorOutput>(Id, TimeOffset, SensorSession_id, DataRecord_id, StatusElement_id);

            AssignTagDefinitionToSensorOutput(repos, cache, dataNode);
            AssignParametervalues(repos, cache, dataNode, sensorSession);
        }

        private void AssignTagDefinitionToSensorOutput(
            IImporterTarget repos,
            IImportSessionCache cache,
            Realtime.RTOutSchema.DataNode dataNode)
        {
            // No tag is linked when the status code resolved to no status element id.
            if (StatusElement_id.HasValue)
            {
                // A code that Status.GetByCode does not know falls back to Status.Unknown, so its
                // level can still map to a tag.
                var status = Realtime.RTOutSchema.Status.GetByCode(dataNode.StatusCode) ?? Realtime.RTOutSchema.Status.Unknown;
                long tagDefinitionId;
                // Only levels that have a tag definition in the cache get a
                // TagDefinitionSensorOutput row; other levels are left untagged.
                if (cache.TryGetTagId(status.Level, out tagDefinitionId))
                {
                    var id = repos.GetNextId<TagDefinitionSensorOutput>();
                    repos.Insert(new TagDefinitionSensorOutput
                    {
                        Id = id,
                        SensorOutput_id = Id,
                        TagDefinition_id = tagDefinitionId
                    });
                }
            }
        }

        private void AssignParametervalues(
            IImporterTarget repos,
            IImportSessionCache cache,
            Realtime.RTOutSchema.DataNode dataNode,
            SensorSession sensorSession)
        {
            // A node without parameters still keeps its SensorOutput row; only the children are
            // skipped.
            if (dataNode.Parameters == null)
            {
                return;
            }

            if (dataNode.Parameters.Point != null)
            {
                foreach (Realtime.RTOutSchema.Parameter point in dataNode.Parameters.Point)
                {
                    double value;
                    // Null points, empty values and values that are not numbers are skipped
                    // silently, unlike ColumnOutput, which throws on a bad value.
                    if (point != null && !string.IsNullOrEmpty(point.Value) &&
                        double.TryParse(point.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                    {
                        repos.AddParameterValue(cache, this, sensorSession, point, EParameterType.Point, value, null);
                    }
                }
            }

            // arrays have to be added individually
            if (dataNode.Parameters.TimeSeries != null)
            {
                // Each array kind is passed with its own EParameterType, so the target can tell
                // time series, spectrum and vector values apart.
                repos.AddArrayParameterValues(cache, this, sensorSession, dataNode.Parameters.TimeSeries,
                                              EParameterType.TimeSeries);
            }

            if (dataNode.Parameters.Spectrum != null)
            {
                repos.AddArrayParameterValues(cache, this, sensorSession, dataNode.Parameters.Spectrum,
                                              EParameterType.Spectrum);
            }

            if (dataNode.Parameters.Vector != null)
            {
                repos.AddArrayParameterValues(cache, this, sensorSession, dataNode.Parameters.Vector,
                                              EParameterType.Vector);
            }

            if (dataNode.Parameters.Profile != null)
            {
                foreach (var profile in dataNode.Parameters.Profile)
                {
                    // Each profile gets its own ProfileOutput linked to this sensor output through
                    // SensorOutput_id before it saves itself.
                    var profileOutput = new ProfileOutput()
                                            {
                                                SensorOutput_id = Id
                                            };

                    profileOutput.PopulateAndPersist(repos, cache, sensorSession, profile);
                }
            }
        }
	}
}
