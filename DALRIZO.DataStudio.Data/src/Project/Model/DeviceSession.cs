/*
 * Row for one device session. PopulateAndPersist assigns an id, copies the session fields, links
 * the device definition obtained through the target and cache and links the cached configuration
 * if one exists. It then inserts the row, and afterwards inserts one StaticSystemParameter per
 * system information entry.
 */
using System;
using DALRIZO.DataStudio.DataAccess.PetaPoco;
using DALRIZO.Realtime.RTConfigSchema;
using DALRIZO.Realtime.RTOutSchema;

namespace DALRIZO.DataStudio.Data.Project.Model
{
    [ExplicitColumns]
    public class DeviceSession
    {
        [Column]
        public Int64 Id { get; set; }

        [Column]
        public String SessionId { get; set; }

        [Column]
        public String Description { get; set; }

        [Column]
        public Double ProtocolVersion { get; set; }

        [Column]
        public Int64 DeviceDefinition_id { get; set; }

        [Column]
        public Int64? Configuration_id { get; set; }

        public void PopulateAndPersist(IImporterTarget repos, IImportSessionCache cache, Device device, Config config)
        {
            Id = repos.GetNextId<DeviceSession>();
            SessionId = device.SessionID;
            Description = device.Descr;
            ProtocolVersion = device.ProtocolVer;
            var deviceDefinition = repos.GetDeviceDefinition(cache, device);
            DeviceDefinition_id = deviceDefinition.Id;
            // A null cache configuration leaves the link empty, which is why the column is
            // nullable.
            Configuration_id = cache.Configuration == null ? (Int64?) null : cache.Configuration.Id;

            // The session row is inserted before its system parameters, which refer to its Id.
            repos.Insert(this);

            // A device without system information adds no parameter rows.
            if (device.SystemInformation != null)
            {
                foreach (var systemInfo in device.SystemInformation)
                {
                    var param = new StaticSystemParameter
                    {
                        DeviceSession_id = Id
                    };
                    param.PopulateAndPersist(repos, systemInfo);
                }
            }
        }
    }
}
