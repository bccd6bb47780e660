using System.Linq;
using System.ServiceModel;
using DALRIZO.Realtime.ClientInterface.DataContracts;
using DALRIZO.Realtime.ClientInterface.DataContracts.DataTransfer;
using DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl;
using DALRIZO.Realtime.ClientInterface.DataContracts.Notifications;

namespace DALRIZO.Realtime.ClientInterface.ServiceContracts
{
  /// <summary>
  /// Interface to be implemented by agent that seeks subscription to a connection on the service (duplex communication)
  /// </summary>
  [ServiceContract(Name = "DuplexCollectorServiceCallback", Namespace = DALRIZOServiceContractAttribute.Namespace)]
  public interface IDuplexCollectorServiceCallback
  {
    /// <summary>
    /// New connection event reported from remote service
    /// </summary>
    /// <param name="connectionEvent">New received connection event</param>
    [OperationContract (IsOneWay=true)]
    void ReportConnectionEvent(EConnectionEvent connectionEvent);

    /// <summary>
    /// Report on progress of control message sent to remote service
    /// </summary>
    /// <param name="info">Control message progress information</param>
    [OperationContract(IsOneWay = true)]
    void ReportControlProgress(RemoteStatusInfo info);
  }
}
