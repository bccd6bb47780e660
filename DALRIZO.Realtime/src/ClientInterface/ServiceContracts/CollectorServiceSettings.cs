namespace DALRIZO.Realtime.ClientInterface.ServiceContracts
{
    using System;
    using System.Xml;

    /// <summary>
    /// Binding settings for the collector service channel. The constructor defaults are only a
    /// starting point and are meant to be overridden.
    /// </summary>
    public class CollectorServiceSettings
    {
        /// <summary>
        /// Default settings that can be used if no other settings are available. These settings are intended
        /// to be "reasonable" and allow the RTC to function with a basic service host configuration. Note that
        /// overriding client and/or service settings has proven to provide the best and most stable results.
        /// </summary>
        public CollectorServiceSettings()
        {
            // Twice the max for the number of streams you expect to be open at a time.
            MaxBufferSize = 10000000;

            // A random number greater than the largest message you expect (e.g. how many records do you expect AND how long are the records?)
            MaxReceivedMessageSize = 10000000;

            // This are reader settings and you want to keep them all the same
            ReaderQuotas = 10000000;

            // Self explanatory
            SendTimeout = TimeSpan.FromSeconds(5);

            // Self explanatory
            OpenTimeout = TimeSpan.FromSeconds(2);

            // Self explanatory
            CloseTimeout = TimeSpan.FromMilliseconds(500);

            // We don't use WCF related sessions, but our own
            ReliableSessionEnabled = true;

            // How long to keep a session alive after disconnect
            ReliableSessionTimeout = TimeSpan.FromMinutes(1);
        }

        /// <summary>
        /// Number of bytes to read from network stream before processing
        /// </summary>
        public int MaxBufferSize { get; set; }

        /// <summary>
        /// Largest message we expect
        /// </summary>
        public int MaxReceivedMessageSize { get; set; }

        /// <summary>
        /// Read quotas to use for reading messages
        /// </summary>
        public int ReaderQuotas { get; set; }

        /// <summary>
        /// Time we're allowed to use to send one message
        /// </summary>
        public TimeSpan SendTimeout { get; set; }

        /// <summary>
        /// Time to open a network stream
        /// </summary>
        public TimeSpan OpenTimeout { get; set; }

        /// <summary>
        /// Time to close a network stream
        /// </summary>
        public TimeSpan CloseTimeout { get; set; }

        /// <summary>
        /// Use the proprietary session system, not the WCF sessions
        /// </summary>
        public bool ReliableSessionEnabled { get; set; }

        /// <summary>
        /// How long to wait for a reconnect
        /// </summary>
        public TimeSpan ReliableSessionTimeout { get; set; }

        /// <summary>
        /// Creates XmlDictionaryReaderQuotas from our local settings.
        /// </summary>
        public XmlDictionaryReaderQuotas GetReadQuotas()
        {
            // The single ReaderQuotas value sets array length, bytes per read and string content
            // length together, and only depth is fixed, at 1024 levels. With the default of
            // 10,000,000, a single string of up to 10,000,000 characters is accepted.
            return new XmlDictionaryReaderQuotas()
            {
                MaxArrayLength = ReaderQuotas,
                MaxBytesPerRead = ReaderQuotas,
                MaxDepth = 1024,
                MaxStringContentLength = ReaderQuotas
            };
        }
    }
}
