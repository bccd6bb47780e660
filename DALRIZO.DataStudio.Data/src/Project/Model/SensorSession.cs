/*
 * Maps a sensor session row and fills it from an imported DataNode. The description always comes
 * from the node, while address, protocol version and vertical position come only from SensorData.
 * The sensor definition is obtained through the repository and cache before the row is inserted.
 * When the session cache holds a current configuration that has a node for this DataNode's ID, a
 * SensorConfiguration row is also inserted to link that configuration node to this session.
 */
using DALRIZO.DataStudio.Data.Project;
using DALRIZO.DataStudio.DataAccess.PetaPoco;
using DALRIZO.Realtime.RTConfigSchema;
using DALRIZO.Realtime.RTOutSchema;
using System;
using System.Linq;

namespace DALRIZO.DataStudio.Data.Project.Model
{
    [ExplicitColumns]
    public class SensorSession
    {
        [Column]
        public long Id { get; set; }
        [Column]
        public string Description { get; set; }
        [Column]
        public string Address { get; set; }
        [Column]
        public string ProtocolVersion { get; set; }
        [Column]
        public string VerticalPosition { get; set; }
        [Column]
        public long DataSession_id { get; set; }
        [Column]
        public long SensorDefinition_id { get; set; }

        public void PopulateAndPersist(IImporterTarget repos, IImportSessionCache cache, DataNode dataNode, Config config)
        {
            Id = repos.GetNextId<SensorSession>();
            Description = dataNode.Descr;

            // For nodes that are not SensorData, address, protocol version and vertical position
            // keep their current values, null on a new instance.
            var sensorData = dataNode as SensorData;
            if (sensorData != null)
            {
                Address = sensorData.Adr;
                ProtocolVersion = sensorData.ProtocolVer.ToString();
                VerticalPosition = sensorData.VerticalPosition;
            }
            var sensorDefinition = repos.GetSensorDefinition(cache, dataNode);
            SensorDefinition_id = sensorDefinition.Id;
            repos.Insert(this);

            // Without a current configuration, no SensorConfiguration row is written.
            if (cache.Configuration != null)
            {
                // Configuration nodes are keyed by the configuration's Id together with the node's
                // string ID.
                var key = Tuple.Create<long, string>(cache.Configuration.Id, dataNode.ID);
                if (cache.ConfigurationNodes.Contains(key))
                {
                    var configNode = cache.ConfigurationNodes[key];
                    var sensorConfig = new SensorConfiguration()
                    {
                        Id = repos.GetNextId<SensorConfiguration>(),
                        ConfigurationNode_id = configNode.Id,
                        SensorSession_id = this.Id
                    };
                    // Inserted after this session, and it carries this.Id as SensorSession_id.
                    repos.Insert(sensorConfig);
                }
            }

        }
    }
}
