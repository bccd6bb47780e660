// Stand-in for the realtime collector service (a server that commands instruments, not in this
// repository): an in-process object implementing ICollectorService and IDuplexCollectorService
// with the operations the clients call. It keeps one queue set per subscribed client, reports
// new messages through the client's callback and answers control messages from a simulated
// device per connection. Operations no client calls throw NotImplementedException.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using DALRIZO.Realtime.ClientInterface.DataContracts;
using DALRIZO.Realtime.ClientInterface.DataContracts.DataTransfer;
using DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl;
using DALRIZO.Realtime.ClientInterface.DataContracts.Faults;
using DALRIZO.Realtime.ClientInterface.DataContracts.Notifications;
using DALRIZO.Realtime.ClientInterface.ServiceContracts;
using DALRIZO.Realtime.RTOutSchema;

namespace CollectorService
{
  public class InProcessCollectorService : IDuplexCollectorService
  {
    /// <summary>
    /// A client that makes no call for this long is dropped, unless it asked for no timeout.
    /// </summary>
    private static readonly TimeSpan s_ClientTimeout = TimeSpan.FromMinutes(1);

    private readonly object m_Lock = new object();
    private readonly Dictionary<string, Connection> m_Connections = new Dictionary<string, Connection>();

    /// <summary>
    /// How long the simulated devices take to answer a control message.
    /// </summary>
    public TimeSpan DeviceResponseTime { get; set; }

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
    /// Hands a data record received from the device on the connection to every subscribed client.
    /// </summary>
    public void PublishData(string connectionId, Device device)
    {
      var message = new DataMessage(device);
      List<IDuplexCollectorServiceCallback> callbacks;
      lock (m_Lock)
      {
        var connection = GetConnection(connectionId);
        connection.DataHistory.Add(message);
        foreach (var client in connection.Clients.Values)
        {
          client.DataMessages.Add(message);
          client.ConnectionEvents.Add(EConnectionEvent.NewDataMessage);
        }
        callbacks = connection.Clients.Values.Where(c => c.Callback != null).Select(c => c.Callback).ToList();
      }
      // Called outside the lock: the clients pull their queue from inside the callback.
      callbacks.ForEach(c => c.ReportConnectionEvent(EConnectionEvent.NewDataMessage));
    }

    #endregion

    #region IDuplexCollectorService

    public string Subscribe(string connectionId, SubscriptionRequest subscriptionRequest)
    {
      return Subscribe(connectionId, subscriptionRequest, CurrentCallback());
    }

    public string Subscribe(string connectionId, SubscriptionRequest subscriptionRequest, IDuplexCollectorServiceCallback collectorServiceCallback)
    {
      lock (m_Lock)
      {
        var connection = GetConnection(connectionId);
        var client = new Subscriber
                       {
                         ClientId = Guid.NewGuid().ToString(),
                         Request = subscriptionRequest,
                         Callback = collectorServiceCallback,
                         LastSeen = DateTime.UtcNow
                       };
        if (subscriptionRequest.IncludeCurrentQueue)
        {
          client.DataMessages.AddRange(connection.DataHistory);
        }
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

    public void ReestablishBrokenDuplexConnection(string connectionId, string clientId)
    {
      var callback = CurrentCallback();
      lock (m_Lock)
      {
        var client = GetClient(connectionId, clientId);
        if (callback != null)
        {
          client.Callback = callback;
        }
      }
    }

    public void AbortWaitForResponse(string connectionId, string clientId)
    {
      lock (m_Lock)
      {
        var client = GetClient(connectionId, clientId);
        if (client.PendingDeadline.HasValue)
        {
          client.WaitAborted = true;
          Monitor.PulseAll(m_Lock);
        }
      }
    }

    public void IncreaseWaitForResponseTimeout(string connectionId, string clientId, TimeSpan timeoutIncrease)
    {
      lock (m_Lock)
      {
        var client = GetClient(connectionId, clientId);
        if (client.PendingDeadline.HasValue)
        {
          client.PendingDeadline += timeoutIncrease;
          Monitor.PulseAll(m_Lock);
        }
      }
    }

    public IList<ConnectionInfo> GetAvailableConnections()
    {
      lock (m_Lock)
      {
        return m_Connections.Values.Select(c => c.Info).ToList();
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
    /// Passes the control message to the connection's device and waits for its answer until the
    /// message's processing time (plus any increase) is over or the client aborts the wait.
    /// </summary>
    public ResponseMessage SendControlMessage(ControlMessage controlMessage)
    {
      Connection connection;
      Subscriber client;
      var started = DateTime.UtcNow;
      var answerAt = started + DeviceResponseTime;
      lock (m_Lock)
      {
        connection = GetConnection(controlMessage.ConnectionId.ToString());
        client = GetClient(connection, controlMessage.ClientId);
        client.PendingDeadline = started.AddMilliseconds(controlMessage.ExpectedProcessingTime);
        client.WaitAborted = false;
      }
      if (client.Callback != null)
      {
        client.Callback.ReportControlProgress(new RemoteStatusInfo("Sending '" + controlMessage.Description + "'", started, client.PendingDeadline));
      }

      lock (m_Lock)
      {
        try
        {
          var now = DateTime.UtcNow;
          while (!client.WaitAborted && now < answerAt && now < client.PendingDeadline.Value)
          {
            Monitor.Wait(m_Lock, (answerAt < client.PendingDeadline.Value ? answerAt : client.PendingDeadline.Value) - now);
            now = DateTime.UtcNow;
          }
          if (client.WaitAborted)
          {
            throw Fault(new ResponseWaitAbortedFault("The wait for the response was aborted."));
          }
          if (answerAt > client.PendingDeadline.Value)
          {
            throw Fault(new DeviceControlFault("The device did not answer '" + controlMessage.Description + "' in time."));
          }

          var reply = connection.Device.Execute(controlMessage.GenerateMessage());
          if (reply == null)
          {
            throw Fault(new DeviceControlFault("The device does not support the command '" + controlMessage.Description + "'."));
          }
          return ResponseMessageFactory.CreateResponseMessage(reply);
        }
        finally
        {
          client.PendingDeadline = null;
        }
      }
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

    #endregion

    #region Operations no client calls

    public void Ping()
    {
      throw new NotImplementedException();
    }

    public ConnectionInfo GetConnectionInfo(string connectionId)
    {
      throw new NotImplementedException();
    }

    public IList<EConnectionEvent> GetAllConnectionEvents(string connectionId, string clientId)
    {
      throw new NotImplementedException();
    }

    public EConnectionEvent GetLatestConnectionEvent(string connectionId, string clientId)
    {
      throw new NotImplementedException();
    }

    public IList<DataMessage> GetAllDataMessages(string connectionId, string clientId)
    {
      throw new NotImplementedException();
    }

    public DataMessage GetLatestDataMessage(string connectionId, string clientId)
    {
      throw new NotImplementedException();
    }

    public IList<NotificationMessage> GetAllNotificationMessages(string connectionId, string clientId)
    {
      throw new NotImplementedException();
    }

    public NotificationMessage GetLatestNotificationMessage(string connectionId, string clientId)
    {
      throw new NotImplementedException();
    }

    public IList<ErrorMessage> GetAllErrorMessages(string connectionId, string clientId)
    {
      throw new NotImplementedException();
    }

    public ErrorMessage GetLatestErrorMessage(string connectionId, string clientId)
    {
      throw new NotImplementedException();
    }

    #endregion

    #region Private member functions

    /// <summary>
    /// Over WCF the callback comes with the call; in process there is none.
    /// </summary>
    private static IDuplexCollectorServiceCallback CurrentCallback()
    {
      return OperationContext.Current == null ? null : OperationContext.Current.GetCallbackChannel<IDuplexCollectorServiceCallback>();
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

    /// <summary>
    /// Drops the clients that timed out, then finds the client and renews its inactivity timer.
    /// </summary>
    private Subscriber GetClient(Connection connection, string clientId)
    {
      var now = DateTime.UtcNow;
      foreach (var expired in connection.Clients.Values.Where(c => !c.Request.DisableClientTimeout && now - c.LastSeen > s_ClientTimeout).ToList())
      {
        connection.Clients.Remove(expired.ClientId);
      }

      Subscriber client;
      if (clientId == null || !connection.Clients.TryGetValue(clientId, out client))
      {
        throw Fault(new UnknownClientFault("Unknown client '" + clientId + "'."));
      }
      client.LastSeen = now;
      return client;
    }

    #endregion

    private sealed class Connection
    {
      public readonly ConnectionInfo Info;
      public readonly SimulatedDevice Device;
      public readonly Dictionary<string, Subscriber> Clients = new Dictionary<string, Subscriber>();
      public readonly List<DataMessage> DataHistory = new List<DataMessage>();

      public Connection(ConnectionInfo info)
      {
        Info = info;
        Device = new SimulatedDevice(info.DeviceId);
      }
    }

    private sealed class Subscriber
    {
      public string ClientId;
      public SubscriptionRequest Request;
      public IDuplexCollectorServiceCallback Callback;
      public DateTime LastSeen;
      public DateTime? PendingDeadline;
      public bool WaitAborted;
      public readonly List<EConnectionEvent> ConnectionEvents = new List<EConnectionEvent>();
      public readonly List<DataMessage> DataMessages = new List<DataMessage>();
      public readonly List<NotificationMessage> NotificationMessages = new List<NotificationMessage>();
      public readonly List<ErrorMessage> ErrorMessages = new List<ErrorMessage>();
    }
  }
}
