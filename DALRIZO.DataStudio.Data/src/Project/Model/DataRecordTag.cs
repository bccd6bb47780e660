namespace DALRIZO.DataStudio.Data.Project.Model
{
    /// <summary>
    /// Ids of the system TagDefinition rows that the project schema script seeds.
    /// </summary>
    public enum DataRecordTag
    {
        All = 1,
        IsGood = 2,
    }
}
