/*
 * Holds a row linking a tag definition to a data record by id.
 */
using DALRIZO.DataStudio.DataAccess.PetaPoco;

namespace DALRIZO.DataStudio.Data.Project.Model
{
    public class TagDefinitionDataRecord
    {
        public long Id { get; set; }
        public long TagDefinition_id { get; set; }
        public long DataRecord_id { get; set; }
    }
}
