namespace DALRIZO.Realtime.ClientInterface
{
    /// <summary>
    /// Constants shared by the data contracts of the collector service.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Namespace URI of the collector service data contracts.
        /// </summary>
        public const string ServiceNamespace = Protocol.ServiceNamespace;

        /// <summary>
        /// Default WCF namespace of the collector service contracts.
        /// </summary>
        public const string DefaultWcfNamespace = Protocol.ServiceNamespace;
    }
}
