/*
 * Holds a row linking a tag definition to a sensor output by id.
 */
using DALRIZO.DataStudio.DataAccess.PetaPoco;

namespace DALRIZO.DataStudio.Data.Project.Model
{
    public class TagDefinitionSensorOutput
    {
        public long Id { get; set; }
        public long TagDefinition_id { get; set; }
        public long SensorOutput_id { get; set; }
    }
}
