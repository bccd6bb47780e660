namespace DALRIZO.Realtime.RTControlSchema
{
    /// <summary>
    /// Holds only the namespace documentation; it has no members.
    /// </summary>
    class NamespaceDoc
    {
    }
}
