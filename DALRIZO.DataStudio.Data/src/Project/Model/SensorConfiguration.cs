namespace DALRIZO.DataStudio.Data.Project.Model
{
    /// <summary>
    /// Links a sensor session to a configuration node by their ids.
    /// </summary>
    public class SensorConfiguration
    {
        public long Id { get; set; }
        public long SensorSession_id { get; set; }
        public long ConfigurationNode_id { get; set; }
    }
}
