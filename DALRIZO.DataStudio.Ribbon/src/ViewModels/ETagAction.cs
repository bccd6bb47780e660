namespace DALRIZO.DataStudio.Ribbon.ViewModels
{
    /// <summary>
    /// Whether a tag event adds or removes the tag.
    /// </summary>
    public enum ETagAction
    {
        Add,
        Remove
    }
}
