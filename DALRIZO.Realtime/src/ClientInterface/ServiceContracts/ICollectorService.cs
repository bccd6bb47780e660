using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using DALRIZO.Realtime.ClientInterface.DataContracts;
using DALRIZO.Realtime.ClientInterface.DataContracts.DataTransfer;
using DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl;
using DALRIZO.Realtime.ClientInterface.DataContracts.Notifications;
using DALRIZO.Realtime.ClientInterface.DataContracts.Faults;

namespace DALRIZO.Realtime.ClientInterface.ServiceContracts
{
  /// <summary>
  /// Service interface to handle Collector devices connecting to server through host, 
  /// will also perform as a wrapper with some more advanced functionalities than available on device interface.
  /// This service should be exposed using netTcpBinding to optimize fast and reliable communication, 
  /// using duplex communication.
  /// </summary>
  /// <remarks>Minimum required Binding/Behavior configuration for this service contract : netTcpBinding with NegotiateTransportSecurity to support duplex communications</remarks>
  [ServiceContract(Name="CollectorService", SessionMode = SessionMode.Allowed, Namespace = DALRIZOServiceContractAttribute.Namespace)]
  [RequiredParametersBehavior]
  public interface ICollectorService
  {
    /// <summary>
    /// Simple Ping service method, returns with no exceptions if the service is available
    /// </summary>
    [OperationContract]
    void Ping();

    /// <summary>
    /// Simple Ping service method to query if a given connection is active.
    /// If the connection is inactive, the method will throw an exception of type FaultException<UnknownConnectionFault>
    /// If there is in some way lost contact with the connectionId or clientId, this method can be used as a keep-alive, since the service 
    /// will update its internal timer on a client and its connection.  In the case that a client is removed from service due to timeout, 
    /// the method will throw an exception of type FaultException<UnknownClientFault>.
    /// </summary>
    /// <param name="connectionId">Id of connection to test</param>
    /// <param name="clientId">Id of client to test</param>
    /// <exception cref="FaultException<UnknownConnectionFault>" />
    /// <exception cref="FaultException<UnknownClientFault>" />
    [OperationContract]
    [FaultContract(typeof(UnknownConnectionFault))]
    [FaultContract(typeof(UnknownClientFault))]
    void PingConnection(string connectionId, string clientId);

    /// <summary>
    /// Get list of available connections - "discovery operation".
    /// </summary>
    /// <returns>Collection of connections that is currently available on the server</returns>
    [OperationContract]
    IList<ConnectionInfo> GetAvailableConnections();

    /// <summary>
    /// Get information of a particular connection
    /// </summary>
    /// <param name="connectionId">ID of connection to get information from</param>
    /// <returns>Informaiton of connection</returns>
    /// <exception cref="FaultException<UnknownConnectionFault>" />
    [OperationContract]
    [FaultContract(typeof(UnknownConnectionFault))]
    ConnectionInfo GetConnectionInfo(string connectionId);


    /// <summary>
    /// Subscribe to a particular connection, to receive data messages and event notifications
    /// </summary>
    /// <param name="connectionId">ID of connection to subscribe to</param>
    /// <param name="subscriptionRequest">Processing instructions for the data messages and event notifications to subscribe to</param>
    /// <returns>ID of newly created subscription</returns>
    [OperationContract]
    [FaultContract(typeof(UnknownConnectionFault))]
    [FaultContract(typeof(SubscriptionRequestFault))]
    string Subscribe(string connectionId, SubscriptionRequest subscriptionRequest);

    /// <summary>
    /// Removed a client from a server.  
    /// Only called by agent to clean along the way after using this service
    /// </summary>
    /// <param name="connectionId">ID of connection that the client is subscribed to</param>
    /// <param name="clientId">ID of client/subscription that is to be removed</param>
    [OperationContract]
    void Unsubscribe(string connectionId, string clientId);

    /// <summary>
    /// Get a list of unread new notification events since last time this operation was invoked
    /// </summary>
    /// <param name="connectionId">ID of connection to collect the subscribed data</param>
    /// <param name="clientId">ID of client/subscription to collect events for</param>
    /// <remarks>Status and error information is typically provided by means of event notifications</remarks>
    /// <returns>Enumeration of notification events reported on this connection since last operation was invoked (oldest first). Empty list returned if no unread events are available</returns>
    /// <exception cref="FaultException<UnknownConnectionFault>" />
    /// <exception cref="FaultException<UnknownClientFault>" />
    [OperationContract]
    [FaultContract(typeof(UnknownConnectionFault))]
    [FaultContract(typeof(UnknownClientFault))]
    IList<EConnectionEvent> GetUnreadConnectionEvents(string connectionId, string clientId);
    
    
    /// <summary>
    /// Get a list of all available previous notification events since the last time this operation was invoked 
    /// (in this case the list will only contain more/all events that a single client has previously received some of).
    /// </summary>
    /// <param name="connectionId">ID of connection to collect historical event notifications</param>
    /// <param name="clientId">ID of client/subscription to collect events for</param>
    /// <returns>Enumeration of notification events reported on this connection (oldest first). Empty list returned if no unread events are available</returns>
    /// <exception cref="FaultException<UnknownConnectionFault>" />
    /// <exception cref="FaultException<UnknownClientFault>" />
    [OperationContract]
    [FaultContract(typeof(UnknownConnectionFault))]
    [FaultContract(typeof(UnknownClientFault))]
    IList<EConnectionEvent> GetAllConnectionEvents(string connectionId, string clientId);

    /// <summary>
    /// Get the latest connection event reported on the connection
    /// </summary>
    /// <param name="connectionId">ID of connection to collect the event from</param>
    /// <param name="clientId">ID of client/subscription to collect the event for</param>
    /// <returns>Latest connection event</returns>
    /// <exception cref="FaultException<UnknownConnectionFault>" />
    /// <exception cref="FaultException<UnknownClientFault>" />
    [OperationContract]
    [FaultContract(typeof(UnknownConnectionFault))]
    [FaultContract(typeof(UnknownClientFault))]
    EConnectionEvent GetLatestConnectionEvent(string connectionId, string clientId);

    /// <summary>
    /// Get a list of unread new data messages since last time this operation was invoked
    /// </summary>
    /// <param name="connectionId">ID of connection to collect the subscribed data</param>
    /// <param name="clientId">ID of the client to collect data for</param>
    /// <exception cref="FaultException<UnknownConnectionFault>" />
    /// <exception cref="FaultException<UnknownClientFault>" />
    [OperationContract]
    [FaultContract(typeof(UnknownConnectionFault))]
    [FaultContract(typeof(UnknownClientFault))]
    IList<DataMessage> GetUnreadDataMessages(string connectionId, string clientId);


    /// <summary>
    /// Get the complete list of data messages since last time this operation was invoked, including any unread new ones.
    /// </summary>
    /// <param name="connectionId">ID of connection to collect data messages from</param>
    /// <param name="clientId">ID of client/subscription to collect messages for</param>
    /// <returns>Enumeration of data messages (oldest first)</returns>
    /// <exception cref="FaultException<UnknownConnectionFault>" />
    /// <exception cref="FaultException<UnknownClientFault>" />
    [OperationContract]
    [FaultContract(typeof(UnknownConnectionFault))]
    [FaultContract(typeof(UnknownClientFault))]
    IList<DataMessage> GetAllDataMessages(string connectionId, string clientId);
    
    /// <exception cref="FaultException<UnknownConnectionFault>" />
    /// <exception cref="FaultException<UnknownClientFault>" />
    [OperationContract]
    [FaultContract(typeof(UnknownConnectionFault))]
    [FaultContract(typeof(UnknownClientFault))]
    DataMessage GetLatestDataMessage(string connectionId, string clientId);

    /// <summary>
    /// Get a list of unread new notification messages since last time this operation was invoked
    /// </summary>
    /// <param name="connectionId">ID of connection to collect notifications for</param>
    /// <param name="clientId">ID of client/subscription to collect notifications for</param>
    /// <returns>List of unread new notification messages</returns>
    /// <exception cref="FaultException<UnknownConnectionFault>" />
    /// <exception cref="FaultException<UnknownClientFault>" />
    [OperationContract]
    [FaultContract(typeof(UnknownConnectionFault))]
    [FaultContract(typeof(UnknownClientFault))]
    IList<NotificationMessage> GetUnreadNotificationMessages(string connectionId, string clientId);

    /// <summary>
    /// Get a list of all available notification messages since last time this operation was invoked, including any unread new ones.
    /// </summary>
    /// <param name="connectionId">ID of connection to collect notifications for</param>
    /// <param name="clientId">ID of client/subscription to collect notifications for</param>
    /// <returns>List of notification messages</returns>
    /// <exception cref="FaultException<UnknownConnectionFault>" />
    /// <exception cref="FaultException<UnknownClientFault>" />
    [OperationContract]
    [FaultContract(typeof(UnknownConnectionFault))]
    [FaultContract(typeof(UnknownClientFault))]
    IList<NotificationMessage> GetAllNotificationMessages(string connectionId, string clientId);

    /// <exception cref="FaultException<UnknownConnectionFault>" />
    /// <exception cref="FaultException<UnknownClientFault>" />
    [OperationContract]
    [FaultContract(typeof(UnknownConnectionFault))]
    [FaultContract(typeof(UnknownClientFault))]
    NotificationMessage GetLatestNotificationMessage(string connectionId, string clientId);

    
    /// <summary>
    /// Get a list of unread new warning and error messages from device
    /// </summary>
    /// <param name="connectionId">ID of connection to collect messages for</param>
    /// <param name="clientId">ID of client/subscription to collect messages for</param>
    /// <returns>List of warning and error messages</returns>
    /// <exception cref="FaultException<UnknownConnectionFault>" />
    /// <exception cref="FaultException<UnknownClientFault>" />
    [OperationContract]
    [FaultContract(typeof(UnknownConnectionFault))]
    [FaultContract(typeof(UnknownClientFault))]
    IList<ErrorMessage> GetUnreadErrorMessages(string connectionId, string clientId);


    /// <exception cref="FaultException<UnknownConnectionFault>" />
    /// <exception cref="FaultException<UnknownClientFault>" />
    [OperationContract]
    [FaultContract(typeof(UnknownConnectionFault))]
    [FaultContract(typeof(UnknownClientFault))]
    IList<ErrorMessage> GetAllErrorMessages(string connectionId, string clientId);


    /// <exception cref="FaultException<UnknownConnectionFault>" />
    /// <exception cref="FaultException<UnknownClientFault>" />
    [OperationContract]
    [FaultContract(typeof(UnknownConnectionFault))]
    [FaultContract(typeof(UnknownClientFault))]
    ErrorMessage GetLatestErrorMessage(string connectionId, string clientId);

    /// <summary>
    /// Send a device control message to remote device connected to connection (indirectly from client)
    /// </summary>
    /// <param name="controlMessage">Control message to send</param>
    /// <returns>Response to control message from remote device</returns>
    /// <exception cref="FaultException<DeviceControlFault>" />
    /// <exception cref="FaultException<UnknownConnectionFault>" />
    /// <exception cref="FaultException<UnknownClientFault>" />
    /// <exception cref="FaultException<ResponseWaitAbortedFault>" />
    [OperationContract]
    [FaultContract(typeof(UnknownConnectionFault))]
    [FaultContract(typeof(UnknownClientFault))]
    [FaultContract(typeof(ResponseWaitAbortedFault))]
    [FaultContract(typeof(DeviceControlFault))]
    ResponseMessage SendControlMessage(ControlMessage controlMessage);

    /// <summary>
    /// Send a data transfer message to remote device connected to connection (indirectly from client)
    /// </summary>
    /// <param name="sdtMessage">Data Transfer message to send</param>
    /// <returns>Response to data transfer message from remote device</returns>
    /// <exception cref="FaultException<DeviceControlFault>" />
    /// <exception cref="FaultException<UnknownConnectionFault>" />
    /// <exception cref="FaultException<UnknownClientFault>" />
    /// <exception cref="FaultException<ResponseWaitAbortedFault>" />
    [OperationContract]
    [FaultContract(typeof(UnknownConnectionFault))]
    [FaultContract(typeof(UnknownClientFault))]
    [FaultContract(typeof(ResponseWaitAbortedFault))]
    [FaultContract(typeof(DeviceControlFault))]
    DataTransferResponseMessage SendDataTransferMessage(DataTransferCommandMessage sdtMessage);
  }

}
