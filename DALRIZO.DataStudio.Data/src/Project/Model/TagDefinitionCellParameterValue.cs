/*
 * Link row between a tag definition and a cell parameter value.
 */
using System;

namespace DALRIZO.DataStudio.Data.Project.Model
{
    public class TagDefinitionCellParameterValue
    {
        public Int64 TagDefinition_Id { get; set; }
        public Int64 CellParameterValue_id { get; set; }
    }
}
