namespace DALRIZO.Realtime.ClientInterface
{
    // NOTE: If modifying Protocol.cs, please update the adjacent rtprotocol-client-<version>.xml file.
    // This will ensure that documentation is updated.

    /// <summary>
    /// Static class describing parameters related to the Real time communication protocol.
    /// </summary>
    public static class Protocol
    {
        /// <summary>
        /// Namespace URI describing the service contract.
        /// </summary>
        public const string ServiceNamespace = "http://www.dalrizo.no/CollectorService";

        /// <summary>
        /// The custom full date/time format string used by protocol responses to identify a date without localizing it.
        /// </summary>
        public const string XmlDateTimeFormat = "yyyy-MM-ddTHH:mm:ss.fffZ";

        /// <summary>
        /// The array delimiter that is used when an associated command/property argument contains an array of values.
        /// </summary>
        public const char ArrayDelimiter = ';';

        /// <summary>
        /// Invalid characters that are not allowed in commands sent to the service.
        /// </summary>
        public static readonly char[] InvalidChars = new[] { '!', '&', '"', '\'', ';', '<', '>', '[', ']', '`', '{', '|', '}' };

    }
}
