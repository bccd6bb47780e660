namespace DALRIZO.DataStudio.Data.Project.Model
{
    /// <summary>
    /// Links a tag definition to a parameter value by their ids.
    /// </summary>
    public class TagDefinitionParameterValue
    {
        public long Id { get; set; }
        public long TagDefinition_id { get; set; }
        public long ParameterValue_id { get; set; }
    }
}
