using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Discovery;
using DALRIZO.Realtime.ClientInterface.Clients;
using DALRIZO.Realtime.ClientInterface.DataContracts;

namespace DALRIZO.Realtime.ClientInterface.ServiceContracts
{
	/// <summary>
	/// This class contains methods for easy client communication.
	/// </summary>
	public static class CollectorServiceHelper
	{

		/// <summary>
		/// Gets the collector service client communication settings.
		/// </summary>
		public static CollectorServiceSettings CollectorServiceSettings { get; private set; }

		/// <summary>
		/// Initializes the CollectorServiceHelper class.
		/// </summary>
		static CollectorServiceHelper()
		{
			// One settings instance is shared by every factory created here, so changes to it
			// affect only factories built after the change.
			CollectorServiceSettings = new CollectorServiceSettings();
		}

		/// <summary>
		/// Creates a new channel factory that can be used interact with the collector service via basic http binding.
		/// </summary>
		/// <param name="endpointAddress">The message service endpoint address.</param>
		/// <returns>A channel factory that can be used interact with the collector service via basic http binding.</returns>
		public static ChannelFactory<ICollectorService> CreateChannelFactory(string endpointAddress)
		{
			if (String.IsNullOrEmpty(endpointAddress))
			{
				throw new ArgumentNullException("endpointAddress", "The endpoint address is null or empty.");
			}

            // The channel type comes only from the address scheme prefix; any other scheme falls
            // through to the throw below.
            EChannelType channelType = GetChannelType(endpointAddress);
			switch (channelType)
			{
				case EChannelType.BasicHttp:
			        // Only plain http is handled. An "https:" address is classed Unknown and
			        // rejected.
			        BasicHttpBinding basicHttp = new BasicHttpBinding()
			    	{
				        MaxReceivedMessageSize = CollectorServiceSettings.MaxReceivedMessageSize, 
				        MaxBufferSize = CollectorServiceSettings.MaxBufferSize, 
				        ReaderQuotas = CollectorServiceSettings.GetReadQuotas(), 
				        SendTimeout = CollectorServiceSettings.SendTimeout, 
				        OpenTimeout = CollectorServiceSettings.OpenTimeout, 
				        CloseTimeout = CollectorServiceSettings.CloseTimeout, 
			        };
			        // The factory is returned unopened, and the caller owns it and must close it.
			        return new ChannelFactory<ICollectorService>(basicHttp, new EndpointAddress(endpointAddress));
			}
			// net.tcp and net.pipe addresses end up here too, because they need the duplex
			// factory.
			throw new InvalidOperationException("The endpoint address " + endpointAddress + " is not supported.");
		}


		/// <summary>
		/// Creates a new channel factory that can be used interact with the collector service via duplex binding.
		/// </summary>
		/// <param name="endpointAddress">The endpoint address.</param>
		/// <param name="collectorServiceCallback">The collector service callback to which the service can send requests and information.</param>
		/// <returns>A channel factory that can be used interact with the collector service via duplex binding.</returns>
		public static DuplexChannelFactory<IDuplexCollectorService> CreateDuplexChannelFactory(string endpointAddress, DuplexCollectorServiceCallback collectorServiceCallback)
		{
			if (String.IsNullOrEmpty(endpointAddress))
			{
				throw new ArgumentNullException("endpointAddress", "The endpoint address is null or empty.");
			}

		    if (collectorServiceCallback == null)
			{
				throw new ArgumentNullException("collectorServiceCallback", "The collector service callback is null.");
			}

            EChannelType channelType = GetChannelType(endpointAddress);
			switch (channelType)
			{
				case EChannelType.TcpDuplex:
			        // Only TCP applies the reliable-session settings. The named-pipe binding below
			        // has no reliable session.
			        NetTcpBinding tcp = new NetTcpBinding()
			    	{
				        MaxReceivedMessageSize = CollectorServiceSettings.MaxReceivedMessageSize, 
				        MaxBufferSize = CollectorServiceSettings.MaxBufferSize, 
				        ReaderQuotas = CollectorServiceSettings.GetReadQuotas(), 
				        SendTimeout = CollectorServiceSettings.SendTimeout, 
				        OpenTimeout = CollectorServiceSettings.OpenTimeout, 
				        CloseTimeout = CollectorServiceSettings.CloseTimeout,
                        ReliableSession = { Enabled = CollectorServiceSettings.ReliableSessionEnabled, InactivityTimeout = CollectorServiceSettings.ReliableSessionTimeout },
			        };
			        // The callback instance receives every callback from channels made by this
			        // factory.
			        return new DuplexChannelFactory<IDuplexCollectorService>(collectorServiceCallback, tcp, new EndpointAddress(endpointAddress));
				case EChannelType.Ipc:
			        NetNamedPipeBinding ipc = new NetNamedPipeBinding()
			        {
			            MaxReceivedMessageSize = CollectorServiceSettings.MaxReceivedMessageSize, 
				        MaxBufferSize = CollectorServiceSettings.MaxBufferSize, 
				        ReaderQuotas = CollectorServiceSettings.GetReadQuotas(), 
				        SendTimeout = CollectorServiceSettings.SendTimeout, 
				        OpenTimeout = CollectorServiceSettings.OpenTimeout, 
				        CloseTimeout = CollectorServiceSettings.CloseTimeout,		    
			        };
			        return new DuplexChannelFactory<IDuplexCollectorService>(collectorServiceCallback, ipc, new EndpointAddress(endpointAddress));
			}

			// An http address is rejected here because basic HTTP cannot carry callbacks.
			throw new InvalidOperationException("The endpoint address " + endpointAddress + " is not supported for duplex communication.");
		}

		/// <summary>
		/// Creates a new client that can send messages to the collector service.
		/// </summary>
		/// <param name="connectionInfo">Connection info of the Device to which the client should send messages via the collector service.</param>
		/// <param name="clientSettings">The client settings.</param>
		/// <returns>A client.</returns>
		public static Client CreateClient(ConnectionInfo connectionInfo, ClientSettings clientSettings)
		{
			if (connectionInfo == null)
			{
				throw new ArgumentNullException("connectionInfo", "The connection info argument is null.");
			}

			if (clientSettings == null)
			{
                throw new ArgumentNullException("clientSettings", "The client settings argument is null.");
			}

		    // This check is made before the scheme check, so an empty address gives
		    // InvalidOperationException rather than ArgumentNullException.
		    if (string.IsNullOrEmpty(clientSettings.EndpointAddress))
			{
                throw new InvalidOperationException("The endpoint address is null or empty.");
			}

            EChannelType channelType = GetChannelType(clientSettings.EndpointAddress);
			switch (channelType)
			{
				case EChannelType.BasicHttp:
                    // http gives a polling client; net.tcp and net.pipe give a duplex client.
                    return new PollClient(connectionInfo, clientSettings);
				case EChannelType.TcpDuplex:
				case EChannelType.Ipc:
                    return new DuplexClient(connectionInfo, clientSettings);
			}
			
            throw new InvalidOperationException("The endpoint address " + clientSettings.EndpointAddress + " is not supported.");
		}

		/// <summary>
		/// Gets the connection info of the devices set up to communicate via the collector service.
		/// </summary>
		/// <param name="endpointAddress">The message service endpoint address.</param>
		/// <returns>Connection info of the devices set up to communicate via the collector service.</returns>
		public static IList<ConnectionInfo> GetConnectionInfo(string endpointAddress)
		{
			if (String.IsNullOrEmpty(endpointAddress))
			{
				throw new ArgumentNullException("endpointAddress", "The endpoint address is null or empty.");
			}

            ICollectorService messageInterface;
            ChannelFactory factory;
            EChannelType channelType = GetChannelType(endpointAddress);
            switch (channelType)
            {
                case EChannelType.BasicHttp:
                    ChannelFactory<ICollectorService> httpFactory = CreateChannelFactory(endpointAddress);
                    factory = httpFactory;
                    messageInterface = httpFactory.CreateChannel();
                    break;
                case EChannelType.TcpDuplex:
                case EChannelType.Ipc:
                    // A new callback with no handlers is enough here, because only a
                    // request/response call is made.
                    DuplexChannelFactory<IDuplexCollectorService> duplexFactory = CreateDuplexChannelFactory(endpointAddress, new DuplexCollectorServiceCallback());
                    factory = duplexFactory;
                    messageInterface = duplexFactory.CreateChannel();
                    break;
                default:
                    throw new InvalidOperationException("The endpoint address " + endpointAddress + " is not supported.");
            }

		    // The factory, and with it the channel, is closed once the call returns. The returned
		    // list is a copy, so changing it does not affect the service result.
		    try
		    {
		        List<ConnectionInfo> result = new List<ConnectionInfo>(messageInterface.GetAvailableConnections());
		        factory.Close();
		        return result;
		    }
		    catch
		    {
		        factory.Abort();
		        throw;
		    }
		}

        /// <summary>
        /// Discover Collector Services on the local area network.
        /// </summary>
        /// <returns>Available endpoints.</returns>
        public static IList<EndpointDiscoveryMetadata> DiscoverTcpServices()
        {
            // Discovery sends a UDP multicast probe and blocks the caller for the full 10 second
            // Duration before returning.
            UdpDiscoveryEndpoint udpDiscoveryEndpoint = new UdpDiscoveryEndpoint();
            DiscoveryClient discoveryClient = new DiscoveryClient(udpDiscoveryEndpoint);
            // Only services that advertise IDuplexCollectorService are found, so HTTP-only
            // services are not returned.
            FindCriteria findCriteria = new FindCriteria(typeof(IDuplexCollectorService))
            {
                Duration = TimeSpan.FromSeconds(10),
            };
            FindResponse findResponse = discoveryClient.Find(findCriteria);

            return findResponse.Endpoints;
        }

        /// <summary>
        /// Gets the channel type from the given endpoint address.
        /// </summary>
        /// <param name="endpointAddress">The endpoint address.</param>
        /// <returns>The channel type.</returns>
        private static EChannelType GetChannelType(string endpointAddress)
        {
            if (endpointAddress.ToLowerInvariant().StartsWith("http:"))
            {
                return EChannelType.BasicHttp;
            }
            if (endpointAddress.ToLowerInvariant().StartsWith("net.tcp:"))
            {
                return EChannelType.TcpDuplex;
            }
            if (endpointAddress.ToLowerInvariant().StartsWith("net.pipe:"))
            {
                return EChannelType.Ipc;
            }
            return EChannelType.Unknown;
        }

        /// <summary>
        /// The channel communication type.
        /// </summary>
        private enum EChannelType
        {
            /// <summary>
            /// Unknown channel type.
            /// </summary>
            Unknown,

            /// <summary>
            /// Basic http channel.
            /// </summary>
            BasicHttp,

            /// <summary>
            /// Tcp duplex channel.
            /// </summary>
            TcpDuplex,

            /// <summary>
            /// Ipc channel.
            /// </summary>
            Ipc,
        }
	}
}
