// Stand-in for the realtime collector service (a server that commands instruments, not in this
// repository): an object implementing IDuplexCollectorService, called in process by an
// InProcessDuplexClient or hosted on WCF BasicHttpBinding for a PollClient (OpenHttpHost). It keeps
// one queue set per subscribed client; its host publishes data, notification and error messages to
// a connection's clients, and a client with a callback is told of each at once. Control and data
// transfer messages are answered at once by a simulated device per connection, so no response is
// ever awaited: aborting the wait or lengthening its time-out has nothing to change. It lists the
// connections its host added. Still throwing NotImplementedException: Ping and the GetAll... and
// GetLatest... operations, which no call of the client library reaches, and
// ReestablishBrokenDuplexConnection, which only DuplexClient calls, over net.tcp, where this
// stand-in is not hosted.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using DALRIZO.Realtime.ClientInterface.DataContracts;
using DALRIZO.Realtime.ClientInterface.DataContracts.DataTransfer;
using DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl;
using DALRIZO.Realtime.ClientInterface.DataContracts.Faults;
using DALRIZO.Realtime.ClientInterface.DataContracts.Notifications;
using DALRIZO.Realtime.ClientInterface.ServiceContracts;
using DALRIZO.Realtime.RTOutSchema;

namespace CollectorService
{
  [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
  public class InProcessCollectorService : IDuplexCollectorService
  {
    private readonly object m_Lock = new object();
    private readonly Dictionary<string, Connection> m_Connections = new Dictionary<string, Connection>();

    #region Host side

    /// <summary>
    /// Adds a connection to a simulated device and gives its connection info.
    /// </summary>
    public ConnectionInfo AddConnection(string connectionName, string deviceDescription)
    {
      var info = new ConnectionInfo
                   {
                     ConnectionId = Guid.NewGuid().ToString(),
                     ConnectionName = connectionName,
                     DeviceId = connectionName,
                     DeviceDescription = deviceDescription,
                     PortIsOpen = true
                   };
      lock (m_Lock)
      {
        m_Connections.Add(info.ConnectionId, new Connection(info));
      }
      return info;
    }

    /// <summary>
    /// Serves poll clients: hosts this service on WCF BasicHttpBinding at
    /// http://hostName:port/CollectorService (on a free port when port is 0). The host's base
    /// address is the clients' endpoint address; the caller closes the host.
    /// </summary>
    public ServiceHost OpenHttpHost(string hostName, int port)
    {
      if (port == 0)
      {
        var listener = new TcpListener(IPAddress.Any, 0);
        listener.Start();
        port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
      }
      var host = new ServiceHost(this, new Uri("http://" + hostName + ":" + port + "/CollectorService"));
      host.AddServiceEndpoint(typeof(ICollectorService), new BasicHttpBinding(), string.Empty);
      host.Open();
      return host;
    }

    /// <summary>
    /// Hands a data record received from the device on the connection to every subscribed client.
    /// </summary>
    public void PublishData(string connectionId, Device device)
    {
      var message = new DataMessage(device);
      Publish(connectionId, EConnectionEvent.NewDataMessage, c => c.DataMessages.Add(message));
    }

    /// <summary>
    /// Hands a notification from the device on the connection (a Device with Notifications) to
    /// every subscribed client.
    /// </summary>
    public void PublishNotification(string connectionId, Device device)
    {
      var message = NotificationMessageFactory.CreateNotificationMessage(device);
      Publish(connectionId, EConnectionEvent.NewNotificationMessage, c => c.NotificationMessages.Add(message));
    }

    /// <summary>
    /// Hands an error in the communication with the device on the connection to every subscribed client.
    /// </summary>
    public void PublishError(string connectionId, EMessageErrorCode errorCode, string description)
    {
      var message = new ErrorMessage(errorCode, description, null, null);
      Publish(connectionId, EConnectionEvent.NewErrorMessage, c => c.ErrorMessages.Add(message));
    }

    #endregion

    #region IDuplexCollectorService

    /// <summary>
    /// A poll client's subscription: it has no callback and reads its queues by polling.
    /// </summary>
    public string Subscribe(string connectionId, SubscriptionRequest subscriptionRequest)
    {
      return Subscribe(connectionId, subscriptionRequest, null);
    }

    public string Subscribe(string connectionId, SubscriptionRequest subscriptionRequest, IDuplexCollectorServiceCallback collectorServiceCallback)
    {
      lock (m_Lock)
      {
        var connection = GetConnection(connectionId);
        var client = new Subscriber { ClientId = Guid.NewGuid().ToString(), Callback = collectorServiceCallback };
        connection.Clients.Add(client.ClientId, client);
        return client.ClientId;
      }
    }

    public void Unsubscribe(string connectionId, string clientId)
    {
      lock (m_Lock)
      {
        Connection connection;
        if (connectionId != null && clientId != null && m_Connections.TryGetValue(connectionId, out connection))
        {
          connection.Clients.Remove(clientId);
        }
      }
    }

    public void PingConnection(string connectionId, string clientId)
    {
      lock (m_Lock)
      {
        GetClient(connectionId, clientId);
      }
    }

    public IList<EConnectionEvent> GetUnreadConnectionEvents(string connectionId, string clientId)
    {
      return TakeUnread(connectionId, clientId, c => c.ConnectionEvents);
    }

    public IList<DataMessage> GetUnreadDataMessages(string connectionId, string clientId)
    {
      return TakeUnread(connectionId, clientId, c => c.DataMessages);
    }

    public IList<NotificationMessage> GetUnreadNotificationMessages(string connectionId, string clientId)
    {
      return TakeUnread(connectionId, clientId, c => c.NotificationMessages);
    }

    public IList<ErrorMessage> GetUnreadErrorMessages(string connectionId, string clientId)
    {
      return TakeUnread(connectionId, clientId, c => c.ErrorMessages);
    }

    /// <summary>
    /// Reports the sending to the client's callback, if it has one, then passes the control
    /// message to the connection's device and gives its answer.
    /// </summary>
    public ResponseMessage SendControlMessage(ControlMessage controlMessage)
    {
      Connection connection;
      Subscriber client;
      lock (m_Lock)
      {
        connection = GetConnection(controlMessage.ConnectionId.ToString());
        client = GetClient(connection, controlMessage.ClientId);
      }
      if (client.Callback != null)
      {
        var started = DateTime.UtcNow;
        client.Callback.ReportControlProgress(new RemoteStatusInfo("Sending '" + controlMessage.Description + "'", started, started.AddMilliseconds(controlMessage.ExpectedProcessingTime)));
      }

      var reply = connection.Device.Execute(controlMessage.GenerateMessage());
      if (reply == null)
      {
        throw Fault(new DeviceControlFault("The device does not support the command '" + controlMessage.Description + "'."));
      }
      return ResponseMessageFactory.CreateResponseMessage(reply);
    }

    public DataTransferResponseMessage SendDataTransferMessage(DataTransferCommandMessage sdtMessage)
    {
      lock (m_Lock)
      {
        var connection = GetConnection(sdtMessage.ConnectionId.ToString());
        var command = sdtMessage.GenerateCommand();
        var reply = connection.Device.Execute(command);
        if (reply == null)
        {
          throw Fault(new DeviceControlFault("The device does not support the data transfer command '" + command.Descr + "'."));
        }
        return new DataTransferResponseMessage(reply);
      }
    }

    public IList<ConnectionInfo> GetAvailableConnections()
    {
      lock (m_Lock)
      {
        return m_Connections.Values.Select(c => c.Info).ToList();
      }
    }

    public ConnectionInfo GetConnectionInfo(string connectionId)
    {
      lock (m_Lock)
      {
        return GetConnection(connectionId).Info;
      }
    }

    /// <summary>
    /// The device answers at once, so no response is awaited: a known client's call has nothing to abort.
    /// </summary>
    public void AbortWaitForResponse(string connectionId, string clientId)
    {
      PingConnection(connectionId, clientId);
    }

    /// <summary>
    /// The device answers at once, so no response is awaited: a known client's call has no time-out to lengthen.
    /// </summary>
    public void IncreaseWaitForResponseTimeout(string connectionId, string clientId, TimeSpan timeoutIncrease)
    {
      PingConnection(connectionId, clientId);
    }

    #endregion

    #region Operations that throw (see the header)

    public void Ping() => throw new NotImplementedException();
    public void ReestablishBrokenDuplexConnection(string connectionId, string clientId) => throw new NotImplementedException();
    public IList<EConnectionEvent> GetAllConnectionEvents(string connectionId, string clientId) => throw new NotImplementedException();
    public EConnectionEvent GetLatestConnectionEvent(string connectionId, string clientId) => throw new NotImplementedException();
    public IList<DataMessage> GetAllDataMessages(string connectionId, string clientId) => throw new NotImplementedException();
    public DataMessage GetLatestDataMessage(string connectionId, string clientId) => throw new NotImplementedException();
    public IList<NotificationMessage> GetAllNotificationMessages(string connectionId, string clientId) => throw new NotImplementedException();
    public NotificationMessage GetLatestNotificationMessage(string connectionId, string clientId) => throw new NotImplementedException();
    public IList<ErrorMessage> GetAllErrorMessages(string connectionId, string clientId) => throw new NotImplementedException();
    public ErrorMessage GetLatestErrorMessage(string connectionId, string clientId) => throw new NotImplementedException();

    #endregion

    #region Private member functions

    /// <summary>
    /// Queues a message and the connection event with every client of the connection, then reports
    /// the event to the clients that have a callback.
    /// </summary>
    private void Publish(string connectionId, EConnectionEvent connectionEvent, Action<Subscriber> enqueue)
    {
      List<IDuplexCollectorServiceCallback> callbacks;
      lock (m_Lock)
      {
        var clients = GetConnection(connectionId).Clients.Values;
        foreach (var client in clients)
        {
          enqueue(client);
          client.ConnectionEvents.Add(connectionEvent);
        }
        callbacks = clients.Where(c => c.Callback != null).Select(c => c.Callback).ToList();
      }
      // Called outside the lock: the clients pull their queue from inside the callback.
      callbacks.ForEach(c => c.ReportConnectionEvent(connectionEvent));
    }

    private static FaultException<T> Fault<T>(T fault) where T : CollectorFault
    {
      return new FaultException<T>(fault, fault.Message);
    }

    private IList<T> TakeUnread<T>(string connectionId, string clientId, Func<Subscriber, List<T>> queue)
    {
      lock (m_Lock)
      {
        var unread = queue(GetClient(connectionId, clientId));
        var result = unread.ToList();
        unread.Clear();
        return result;
      }
    }

    private Connection GetConnection(string connectionId)
    {
      Connection connection;
      if (connectionId == null || !m_Connections.TryGetValue(connectionId, out connection))
      {
        throw Fault(new UnknownConnectionFault("Unknown connection '" + connectionId + "'."));
      }
      return connection;
    }

    private Subscriber GetClient(string connectionId, string clientId)
    {
      return GetClient(GetConnection(connectionId), clientId);
    }

    private Subscriber GetClient(Connection connection, string clientId)
    {
      Subscriber client;
      if (clientId == null || !connection.Clients.TryGetValue(clientId, out client))
      {
        throw Fault(new UnknownClientFault("Unknown client '" + clientId + "'."));
      }
      return client;
    }

    #endregion

    private sealed class Connection
    {
      public readonly ConnectionInfo Info;
      public readonly SimulatedDevice Device;
      public readonly Dictionary<string, Subscriber> Clients = new Dictionary<string, Subscriber>();

      public Connection(ConnectionInfo info)
      {
        Info = info;
        Device = new SimulatedDevice(info.DeviceId);
      }
    }

    private sealed class Subscriber
    {
      public string ClientId;
      public IDuplexCollectorServiceCallback Callback;
      public readonly List<EConnectionEvent> ConnectionEvents = new List<EConnectionEvent>();
      public readonly List<DataMessage> DataMessages = new List<DataMessage>();
      public readonly List<NotificationMessage> NotificationMessages = new List<NotificationMessage>();
      public readonly List<ErrorMessage> ErrorMessages = new List<ErrorMessage>();
    }
  }
}
