using System;
using System.Collections.Generic;
using System.ServiceModel;
using DALRIZO.Realtime.ClientInterface.DataContracts;
using DALRIZO.Realtime.ClientInterface.DataContracts.DataTransfer;
using DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl;
using DALRIZO.Realtime.ClientInterface.ServiceContracts;
using DALRIZO.Realtime.ClientInterface.Utilities;

namespace DALRIZO.Realtime.ClientInterface.Clients
{
  /// <summary>
  /// Base class of the clients that talk to a collector service for one connection: it holds the
  /// service, the subscription id and the settings, pulls the unread message queues, sends control
  /// and data transfer messages and raises one event per message received.
  /// </summary>
  public abstract class Client : IDisposable
  {
    /// <summary>
    /// Guards m_CollectorService and RemoteClientId.
    /// </summary>
    protected readonly object m_ServiceLock = new object();

    protected bool m_IsConnected;
    protected ClientSettings m_ClientSettings;
    protected ICollectorService m_CollectorService;

    #region Events

    public event EventHandler<NewDataMessageEventArgs> NewDataMessage;
    public event EventHandler<NewErrorMessageEventArgs> NewErrorMessage;
    public event EventHandler<NewNotificationMessageEventArgs> NewNotificationMessage;
    public event EventHandler<NewConnectionEventEventArgs> NewConnectionEvent;
    public event EventHandler<NewResponseMessageEventArgs> NewResponseMessage;
    public event EventHandler<NewDataTransferMessageEventArgs> NewDataTransferMessage;
    public event EventHandler<DataTransferErrorEventArgs> DataTransferError;
    public event EventHandler<DeviceControlErrorEventArgs> DeviceControlError;
    public event EventHandler<CommunicationErrorEventArgs> CommunicationError;
    public event EventHandler<RemoteStatusUpdateEventArgs> RemoteStatusUpdate;

    #endregion

    #region Properties

    /// <summary>
    /// The connection this client subscribes to.
    /// </summary>
    public ConnectionInfo ConnectionInfo { get; private set; }

    /// <summary>
    /// The id the service returned on subscribe; null while not subscribed.
    /// </summary>
    public string RemoteClientId { get; protected set; }

    public string ClientName
    {
      get { return m_ClientSettings.ClientName; }
    }

    public EAccessLevel AccessLevel
    {
      get { return m_ClientSettings.AccessLevel; }
    }

    #endregion

    #region Constructors

    protected Client(ConnectionInfo connectionInfo, ClientSettings clientSettings)
    {
      ConnectionInfo = connectionInfo;
      m_ClientSettings = clientSettings;
    }

    #endregion

    #region Public member functions

    public abstract void Connect();

    public abstract void Disconnect();

    /// <summary>
    /// Sends a control message to the device through the service and waits for the response.
    /// The response is raised as NewResponseMessage and returned; a fault or communication failure
    /// is raised as DeviceControlError and null is returned.
    /// </summary>
    public ResponseMessage SendControlMessage(ControlMessage controlMessage)
    {
      var service = PrepareSend();
      controlMessage.ClientId = RemoteClientId;
      controlMessage.ConnectionId = Guid.Parse(ConnectionInfo.ConnectionId);
      if (String.IsNullOrEmpty(controlMessage.ControlId))
      {
        controlMessage.ControlId = Guid.NewGuid().ToString();
      }

      try
      {
        // The call is made outside m_ServiceLock so AbortWaitForResponse and the keep alive can
        // run while the response is awaited.
        var response = service.SendControlMessage(controlMessage);
        NewResponseMessage.SafeFire(this, new NewResponseMessageEventArgs { ResponseMessage = response });
        return response;
      }
      catch (CommunicationException ex)
      {
        DeviceControlError.SafeFire(this, new DeviceControlErrorEventArgs { ErrorMessage = ex.Message });
      }
      catch (TimeoutException ex)
      {
        DeviceControlError.SafeFire(this, new DeviceControlErrorEventArgs { ErrorMessage = ex.Message });
      }
      return null;
    }

    /// <summary>
    /// Sends a data transfer message to the device through the service and waits for the response.
    /// The response is raised as NewDataTransferMessage and returned; a fault or communication
    /// failure is raised as DataTransferError and null is returned.
    /// </summary>
    public DataTransferResponseMessage SendDataTransferMessage(DataTransferCommandMessage dataTransferMessage)
    {
      var service = PrepareSend();
      dataTransferMessage.ConnectionId = Guid.Parse(ConnectionInfo.ConnectionId);
      if (String.IsNullOrEmpty(dataTransferMessage.MessageId))
      {
        dataTransferMessage.MessageId = Guid.NewGuid().ToString();
      }

      try
      {
        var response = service.SendDataTransferMessage(dataTransferMessage);
        NewDataTransferMessage.SafeFire(this, new NewDataTransferMessageEventArgs { ResponseMessage = response });
        return response;
      }
      catch (CommunicationException ex)
      {
        DataTransferError.SafeFire(this, new DataTransferErrorEventArgs { ErrorMessage = ex.Message });
      }
      catch (TimeoutException ex)
      {
        DataTransferError.SafeFire(this, new DataTransferErrorEventArgs { ErrorMessage = ex.Message });
      }
      return null;
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    #endregion

    #region Protected member functions

    protected virtual void Dispose(bool disposing)
    {
    }

    protected SubscriptionRequest CreateSubscriptionRequest(bool disableClientTimeout)
    {
      return new SubscriptionRequest(ClientName, AccessLevel, m_ClientSettings.Password)
               {
                 IncludeCurrentQueue = m_ClientSettings.IncludeCurrentMessageQueueOnSubscribe,
                 PersistClientConnection = m_ClientSettings.PersistClientConnection,
                 DisableClientTimeout = disableClientTimeout
               };
    }

    /// <summary>
    /// Ends the subscription on the service, when there is one.
    /// </summary>
    protected void UnsubscribeFromService()
    {
      lock (m_ServiceLock)
      {
        if (m_CollectorService != null && !String.IsNullOrEmpty(RemoteClientId))
        {
          m_CollectorService.Unsubscribe(ConnectionInfo.ConnectionId, RemoteClientId);
          RemoteClientId = null;
        }
      }
    }

    protected void CloseService()
    {
      var channel = m_CollectorService as ICommunicationObject;
      if (channel != null)
      {
        channel.Close();
      }
    }

    protected void AbortService()
    {
      var channel = m_CollectorService as ICommunicationObject;
      if (channel != null)
      {
        channel.Abort();
      }
    }

    /// <summary>
    /// A WCF channel works while it is open; a service object that is not a channel (in process)
    /// works while it is set.
    /// </summary>
    protected bool IsServiceFunctional()
    {
      var channel = m_CollectorService as ICommunicationObject;
      if (channel != null)
      {
        return channel.State == CommunicationState.Opened;
      }
      return m_CollectorService != null;
    }

    protected void HandleConnectionEvent(EConnectionEvent connectionEvent)
    {
      switch (connectionEvent)
      {
        case EConnectionEvent.NewDataMessage:
          CheckDataQueue(true);
          break;

        case EConnectionEvent.NewNotificationMessage:
          CheckNotificationQueue(true);
          break;

        case EConnectionEvent.NewErrorMessage:
          CheckErrorQueue(true);
          break;

        case EConnectionEvent.ConnectionOpened:
        case EConnectionEvent.ConnectionClosed:
          NewConnectionEvent.SafeFire(this, new NewConnectionEventEventArgs { ConnectionEvent = connectionEvent });
          break;
      }
    }

    /// <summary>
    /// Reads the unread data messages from the service; with fireEvents false they are dropped.
    /// </summary>
    protected void CheckDataQueue(bool fireEvents)
    {
      foreach (var message in ReadUnread((s, c, id) => s.GetUnreadDataMessages(c, id)))
      {
        if (fireEvents)
        {
          NewDataMessage.SafeFire(this, new NewDataMessageEventArgs { DataMessage = message });
        }
      }
    }

    protected void CheckNotificationQueue(bool fireEvents)
    {
      foreach (var message in ReadUnread((s, c, id) => s.GetUnreadNotificationMessages(c, id)))
      {
        if (fireEvents)
        {
          NewNotificationMessage.SafeFire(this, new NewNotificationMessageEventArgs { NotificationMessage = message });
        }
      }
    }

    protected void CheckErrorQueue(bool fireEvents)
    {
      foreach (var message in ReadUnread((s, c, id) => s.GetUnreadErrorMessages(c, id)))
      {
        if (fireEvents)
        {
          NewErrorMessage.SafeFire(this, new NewErrorMessageEventArgs { ErrorMessage = message });
        }
      }
    }

    protected void FireCommunicationErrorEvent(string errorMessage)
    {
      CommunicationError.SafeFire(this, new CommunicationErrorEventArgs { ErrorMessage = errorMessage });
    }

    protected void FireRemoteStatusUpdateEvent(string status, DateTime? startTime, DateTime? timeout)
    {
      RemoteStatusUpdate.SafeFire(this, new RemoteStatusUpdateEventArgs { Status = status, StartTime = startTime, Timeout = timeout });
    }

    #endregion

    #region Private member functions

    private ICollectorService PrepareSend()
    {
      lock (m_ServiceLock)
      {
        if (m_CollectorService == null)
        {
          throw new InvalidOperationException("The client is not connected to the collector service.");
        }
        return m_CollectorService;
      }
    }

    /// <summary>
    /// Calls one of the GetUnread operations for this client; a fault or communication failure is
    /// raised as CommunicationError and gives an empty list.
    /// </summary>
    private IList<T> ReadUnread<T>(Func<ICollectorService, string, string, IList<T>> read)
    {
      try
      {
        lock (m_ServiceLock)
        {
          if (m_CollectorService != null && !String.IsNullOrEmpty(RemoteClientId))
          {
            return read(m_CollectorService, ConnectionInfo.ConnectionId, RemoteClientId);
          }
        }
      }
      catch (CommunicationException ex)
      {
        FireCommunicationErrorEvent(ex.Message);
      }
      catch (TimeoutException ex)
      {
        FireCommunicationErrorEvent(ex.Message);
      }
      return new List<T>();
    }

    #endregion
  }
}
