using System;
using DALRIZO.DataStudio.DataAccess.PetaPoco;
using DALRIZO.Realtime.RTOutSchema;
using DALRIZO.DataStudio.Infrastructure;
using DALRIZO.Realtime.RTConfigSchema;
using DALRIZO.DataStudio.Utilities;

namespace DALRIZO.DataStudio.Data.Project.Model
{
    /// <summary>
    /// ExplicitColumns makes PetaPoco map only the members marked [Column].
    /// </summary>
    [ExplicitColumns]
    public class DataRecord
    {
        [Column]
        public long Id { get; set; }
        [Column]
        public long RecordNumber { get; set; }
        [Column(ForceToUtc = true)]
        public DateTime Timestamp { get; set; }
        [Column(ForceToUtc = true)]
        public DateTime DeviceMessageTimestamp { get; set; }
        [Column]
        public long DataSession_id { get; set; }
        [Column]
        public long? StatusElement_id { get; set; }

        /// <summary>
        /// Imports one real-time record into its data session; a record number already imported for
        /// that session is logged and skipped.
        /// </summary>
        public void PopulateAndPersist(IImporterTarget repos, IImportSessionCache cache, Device device, DALRIZO.Realtime.RTOutSchema.Data data, Config config, ILogger logger)
        {
            var session = repos.GetDataSession(cache, device, data, config);
            // The cache tracks imported record numbers per session, so a repeated message makes no
            // duplicate row.
            var imported = cache.ImportedRecordNumbers[session];
            if (!imported.Contains(data.RecordNumber))
            {
                Id = repos.GetNextId<DataRecord>();
                // The device time is taken as UTC as it stands; only the kind is set and the ticks
                // are unchanged, e.g. 10:00 stays 10:00 UTC.
                var messageTime = new DateTime(data.Time.Ticks, DateTimeKind.Utc);
                DeviceMessageTimestamp = messageTime;
                Timestamp = messageTime;
                RecordNumber = data.RecordNumber;
                DataSession_id = session.Id;
                StatusElement_id = cache.GetStatusId(device.StatusCode);
                repos.Insert<DataRecord>(Id, RecordNumber, Timestamp, DeviceMessageTimestamp, DataSession_id, StatusElement_id);
                // Marked as imported only after the insert, so a failed insert leaves the number
                // free for a retry.
                imported.Add(data.RecordNumber);

                // A record is tagged only when its status code maps to a known status element and
                // its level has a tag.
                if (StatusElement_id != null)
                {
                    var status = Status.GetByCode(device.StatusCode) ?? Status.Unknown;
                    long tagId;
                    if (cache.TryGetTagId(status.Level, out tagId))
                    {
                        repos.Insert(new TagDefinitionDataRecord
                        {
                            Id = repos.GetNextId<TagDefinitionDataRecord>(),
                            DataRecord_id = Id,
                            TagDefinition_id = tagId,
                        });
                    }
                }

                // Each system and sensor output is stored under this record's Id, which must be
                // set first.
                if (data.SystemData != null)
                {
                    foreach (var node in data.SystemData)
                    {
                        var so = new SensorOutput { DataRecord_id = Id };
                        so.PopulateAndPersist(repos, cache, session, node, config);
                    }
                }

                if (data.SensorData != null)
                {
                    foreach (var sensorData in data.SensorData)
                    {
                        var so = new SensorOutput { DataRecord_id = Id };
                        so.PopulateAndPersist(repos, cache, session, sensorData, config);
                    }
                }

            }
            else
            {
                logger.Info("Record number {0} allready imported. Skipping.", data.RecordNumber);
            }
        }
    }
}
