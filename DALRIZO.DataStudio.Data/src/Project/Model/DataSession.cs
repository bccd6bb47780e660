/*
 * Maps a data session row that links to its device session. PopulateAndPersist fills the row from
 * imported Data, obtains the device session through the repository and session cache, and inserts
 * the row.
 */
using DALRIZO.DataStudio.DataAccess.PetaPoco;
using DALRIZO.Realtime.RTConfigSchema;
using DALRIZO.Realtime.RTOutSchema;

namespace DALRIZO.DataStudio.Data.Project.Model
{
    [ExplicitColumns]
    public class DataSession
    {
        [Column]
        public long Id { get; set; }
        [Column]
        public string SessionId { get; set; }
        [Column]
        public long? GroupId { get; set; }
        [Column]
        public string GroupDescription { get; set; }
        [Column]
        public long DeviceSession_id { get; set; }
        [Column]
        public string Alias { get; set; }

        public void PopulateAndPersist(IImporterTarget repos, IImportSessionCache cache, Device device, DALRIZO.Realtime.RTOutSchema.Data data, Config config)
        {
            Id = repos.GetNextId<DataSession>();
            SessionId = data.SessionID;
            // GroupID is used only when GroupIDSpecified is set; otherwise the column stays null.
            GroupId = data.GroupIDSpecified ? (long)data.GroupID : (long?)null;
            GroupDescription = data.GroupDescr;

            // The device session is obtained before Insert, so the inserted row already carries
            // DeviceSession_id.
            var deviceSession = repos.GetDeviceSession(cache, device, config);
            DeviceSession_id = deviceSession.Id;
            repos.Insert(this);
        }
    }
}
