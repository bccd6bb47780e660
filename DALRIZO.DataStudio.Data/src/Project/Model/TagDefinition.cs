namespace DALRIZO.DataStudio.Data.Project.Model
{
    /// <summary>
    /// Tag that can be attached to records; ToString returns TagName, so a null TagName gives null.
    /// </summary>
    public class TagDefinition
    {
        public long Id { get; set; }

        public string TagName { get; set; }
        public long ReadOnly { get; set; }
        public long Color { get; set; }

        public override string ToString()
        {
            return TagName;
        }
    }
}
