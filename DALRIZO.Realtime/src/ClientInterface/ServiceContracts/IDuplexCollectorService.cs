using System;
using System.Linq;
using System.ServiceModel;
using DALRIZO.Realtime.ClientInterface.DataContracts;
using DALRIZO.Realtime.ClientInterface.DataContracts.DataTransfer;
using DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl;
using DALRIZO.Realtime.ClientInterface.DataContracts.Notifications;
using System.ServiceModel.Web;
using DALRIZO.Realtime.ClientInterface.Utilities;
using DALRIZO.Realtime.ClientInterface.DataContracts.Faults;

namespace DALRIZO.Realtime.ClientInterface.ServiceContracts
{
  /// <summary>
  /// Service interface with duplex session communications supported (callback from remote service included)
  /// </summary>
  [ServiceContract(Name = "DuplexCollectorService", SessionMode = SessionMode.Required, Namespace = DALRIZOServiceContractAttribute.Namespace, CallbackContract = typeof(IDuplexCollectorServiceCallback))]
  public interface IDuplexCollectorService : ICollectorService
  {
    /// <summary>
    /// Subscribe to a particular connection, to receive data messages and event notifications
    /// </summary>
    /// <param name="connectionId">ID of connection to subscribe to</param>
    /// <param name="subscriptionRequest">Processing instructions for the data messages and event notifications to subscribe to</param>
    /// <param name="collectorServiceCallback">Callback information to forward new data messages and event notifications to client (duplex communication)</param>
    /// <returns>ID of newly created subscription</returns>
    string Subscribe(string connectionId, SubscriptionRequest subscriptionRequest, IDuplexCollectorServiceCallback collectorServiceCallback);

    /// <exception cref="FaultException<UnknownConnectionFault>" />
    /// <exception cref="FaultException<UnknownClientFault>" />
    [OperationContract]
    [FaultContract(typeof(UnknownConnectionFault))]
    [FaultContract(typeof(UnknownClientFault))]
    void ReestablishBrokenDuplexConnection(string connectionId, string clientId);


    /// <exception cref="FaultException<UnknownConnectionFault>" />
    /// <exception cref="FaultException<UnknownClientFault>" />
    [OperationContract]
    [FaultContract(typeof(UnknownConnectionFault))]
    [FaultContract(typeof(UnknownClientFault))]
    void AbortWaitForResponse(string connectionId, string clientId);


    /// <summary>
    /// Increase the waiting time for a response operation.
    /// This operation can be useful in cases where a device control message is known to be processed,
    /// but the server knows that the operation will exceed the servers default response timeout.
    /// The service caller will be able to increase the response timeout durint executing of the operation.
    /// Also the response timeout can be set when sending the operation, but the agent may not know the default timeout
    /// before sending the control message.
    /// </summary>
    /// <param name="connectionId">Unique ID of connection</param>
    /// <param name="clientId">Unique ID of client</param>
    /// <param name="timeoutIncrease">Time to increase the current timeout</param>
    [OperationContract]
    [FaultContract(typeof(UnknownClientFault))]
    [FaultContract(typeof(UnknownConnectionFault))]
    void IncreaseWaitForResponseTimeout(string connectionId, string clientId, TimeSpan timeoutIncrease);
  }
}
