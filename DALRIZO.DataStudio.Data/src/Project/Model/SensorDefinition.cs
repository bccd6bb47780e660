/*
 * Maps a sensor definition row and fills it from an imported DataNode. Only nodes that are
 * SensorData supply product name, product number, serial number and the virtual flag; other nodes
 * get empty strings and a virtual flag of 0. The id comes from the repository before the row is
 * inserted.
 */
using DALRIZO.DataStudio.Data.Project;
using DALRIZO.DataStudio.DataAccess.PetaPoco;
using DALRIZO.Realtime.RTOutSchema;

namespace DALRIZO.DataStudio.Data.Project.Model
{
    [ExplicitColumns]
    public class SensorDefinition
    {
        [Column]
        public long Id { get; set; }
        [Column]
        public string SensorId { get; set; }
        [Column]
        public string SerialNumber { get; set; }
        [Column]
        public string ProductNumber { get; set; }
        [Column]
        public string ProductName { get; set; }
        [Column]
        public long? IsVirtual { get; set; }
        [Column]
        public long? NodeTypeId { get; set; }

        public void PopulateAndPersist(IImporterTarget repos, DataNode data)
        {
            // The cast gives null for nodes that are not SensorData, and each field below checks
            // for that.
            var sensorData = data as SensorData;
            Id = repos.GetNextId<SensorDefinition>();
            SensorId = data.ID;
            NodeTypeId = data.NodeTypeID;
            ProductName = sensorData != null ? sensorData.ProdName : string.Empty;
            ProductNumber = sensorData != null ? sensorData.ProdNo : string.Empty;
            SerialNumber = sensorData != null ? sensorData.SerialNo : string.Empty;
            // The result is 1 only when the node is SensorData, IsVirtualSpecified is set and
            // IsVirtual is true, and 0 in every other case, so this method never leaves it null.
            IsVirtual = sensorData != null && sensorData.IsVirtualSpecified && sensorData.IsVirtual ? 1 : 0;

            repos.Insert(this);
        }
    }
}
