namespace DALRIZO.Realtime.ClientInterface.FormatConversion.Rdcp600
{
    /// <summary>
    /// Holds the namespace documentation for the Rdcp600 format conversion types.
    /// </summary>
    class NamespaceDoc
    { }
}
