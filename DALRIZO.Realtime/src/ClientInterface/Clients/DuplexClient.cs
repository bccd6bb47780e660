/*
 * Keeps a duplex WCF subscription to the collector service alive and repairs it after failures.
 * Connect builds the channel factory once with the callback object, then ConnectWithServer opens a
 * channel, subscribes, stores RemoteClientId and starts the keep-alive timer. Each keep-alive tick
 * pings the service, and on failure it aborts the channel and calls ReconnectWithServer, which
 * resubscribes or reattaches and otherwise arms the reconnect timer. Every service call runs under
 * m_ServiceLock, and m_IsConnected is checked inside that lock so Disconnect can stop both loops.
 */
using System;
using System.Threading.Tasks;
using System.Timers;
using DALRIZO.Realtime.ClientInterface.DataContracts;
using DALRIZO.Realtime.ClientInterface.DataContracts.Faults;
using DALRIZO.Realtime.ClientInterface.ServiceContracts;
using DALRIZO.Realtime.ClientInterface.Utilities;
using System.ServiceModel;

namespace DALRIZO.Realtime.ClientInterface.Clients
{
  /// <summary>
  /// Duplex client using callback.
  /// </summary>
  public class DuplexClient : Client, IDuplexClient
  {
    private Random m_Random = new Random((int)DateTime.Now.Ticks);
    
    /// <summary>
    /// Created on the first Connect and reused for every channel made by later reconnects; only
    /// Dispose aborts it.
    /// </summary>
    private DuplexChannelFactory<IDuplexCollectorService> m_ChannelFactory;
    private DuplexCollectorServiceCallback m_DuplexCollectorServiceCallback;
    /// <summary>
    /// Both timers are one-shot (AutoReset false) and are restarted explicitly by the code paths,
    /// so a tick never overlaps the previous one.
    /// </summary>
    private Timer m_KeepAliveTimer;
    private Timer m_ReconnectWithServerTimer;
    private bool m_Disposed;

    #region Constructors

    public DuplexClient(ConnectionInfo connectionInfo, ClientSettings clientSettings)
      : base(connectionInfo, clientSettings)
    {
      // Receives the service's pushed events and forwards them to the base-class handlers through
      // the two subscriptions below.
      m_DuplexCollectorServiceCallback = new DuplexCollectorServiceCallback();
      m_DuplexCollectorServiceCallback.ControlProgress += OnControlProgress;
      m_DuplexCollectorServiceCallback.ConnectionEvent += OnCollectorEvent;

      // With AutoReset false, the 5000 ms is measured from the end of one ping to the start of the
      // next.
      m_KeepAliveTimer = new Timer
                           {
                             AutoReset = false,
                             Interval = 5000
                           };
      m_KeepAliveTimer.Elapsed += OnKeepAliveTimerElapsed;

      // The interval is copied from the settings here, so later changes to ReconnectInterval do
      // not affect this timer (default 5 s).
      m_ReconnectWithServerTimer = new Timer
                                     {
                                       AutoReset = false,
                                       Interval = clientSettings.ReconnectInterval.TotalMilliseconds
                                     };
      m_ReconnectWithServerTimer.Elapsed += OnReconnectWithServerTimerElapsed;
    }

    #endregion

    protected override void Dispose(bool disposing)
    {
      if (!m_Disposed)
      {
        base.Dispose(disposing);
        m_Disposed = true;

        if (disposing)
        {
          // Must run before the timers are nulled, because Disconnect calls Stop on both of them.
          Disconnect();
          if (m_KeepAliveTimer != null)
          {
            m_KeepAliveTimer.Elapsed -= OnKeepAliveTimerElapsed;
            m_KeepAliveTimer.Dispose();
            m_KeepAliveTimer = null;
          }
          if (m_ReconnectWithServerTimer != null)
          {
            m_ReconnectWithServerTimer.Elapsed -= OnReconnectWithServerTimerElapsed;
            m_ReconnectWithServerTimer.Dispose();
            m_ReconnectWithServerTimer = null;
          }
          if (m_ChannelFactory != null)
          {
            m_ChannelFactory.Abort();
            m_ChannelFactory = null;
          }
          if (m_DuplexCollectorServiceCallback != null)
          {
            m_DuplexCollectorServiceCallback.ControlProgress -= OnControlProgress;
            m_DuplexCollectorServiceCallback.ConnectionEvent -= OnCollectorEvent;
            m_DuplexCollectorServiceCallback = null;
          }
        }
      }
    }

    #region Public member functions

    /// <summary>
    /// m_IsConnected is set before connecting so that the gate in ConnectWithServer passes; a call
    /// made while already connected returns at once.
    /// </summary>
    public override void Connect()
    {
      if (m_IsConnected)
      {
        return;
      }

      m_IsConnected = true;

      if (m_ChannelFactory == null)
      {
        m_ChannelFactory = CollectorServiceHelper.CreateDuplexChannelFactory(m_ClientSettings.EndpointAddress, m_DuplexCollectorServiceCallback);
      }

      ConnectWithServer();
    }


    public override void Disconnect()
    {
      // Cleared first, so a keep-alive or reconnect tick already queued sees false inside the lock
      // and returns.
      m_IsConnected = false;
      m_ReconnectWithServerTimer.Stop();
      m_KeepAliveTimer.Stop();

      lock (m_ServiceLock)
      {
        try
        {
          UnsubscribeFromService();
          CloseService();
        }
        catch (Exception)
        {
          // Any failure of the graceful unsubscribe or close falls back to aborting, and the
          // finally block still clears the id and channel so the next Connect subscribes afresh.
          AbortService();
        }
        finally
        {
          RemoteClientId = null;
          m_CollectorService = null;
        }
      }
    }


    /// <summary>
    /// Forwarded only while connected; the channel is cast to the duplex contract because the base
    /// field has the general contract type.
    /// </summary>
    public void AbortWaitForResponse()
    {
      lock (m_ServiceLock)
      {
        if (m_IsConnected)
        {
          ((IDuplexCollectorService)m_CollectorService).AbortWaitForResponse(ConnectionInfo.ConnectionId, RemoteClientId);
        }
      }
    }


    public void IncreaseResponseTimeout(TimeSpan time)
    {
      lock (m_ServiceLock)
      {
        if (m_IsConnected)
        {
          ((IDuplexCollectorService)m_CollectorService).IncreaseWaitForResponseTimeout(ConnectionInfo.ConnectionId, RemoteClientId, time);
        }
      }
    }

    #endregion

    #region Private member functions

    private void ConnectWithServer()
    {
      lock (m_ServiceLock)
      {
        // Abort the keep alive timer
        if (!m_IsConnected)
        {
          return;
        }

        // A new channel is created on each connect, since a faulted WCF channel cannot be reused.
        m_CollectorService = m_ChannelFactory.CreateChannel();

        var request = CreateSubscriptionRequest(false);

        RemoteClientId = m_CollectorService.Subscribe(ConnectionInfo.ConnectionId, request);

        // Start the keep alive timer
        m_KeepAliveTimer.Start();
      }
    }


    private void ReconnectWithServer()
    {
      try
      {
        lock (m_ServiceLock)
        {
          if (!m_IsConnected)
          {
            return;
          }

          m_CollectorService = m_ChannelFactory.CreateChannel();

          // With no id (first attempt, or the service rejected the old id) the client subscribes
          // from scratch; otherwise it reattaches under the existing id.
          if (String.IsNullOrEmpty(RemoteClientId))
          {
            var request = CreateSubscriptionRequest(false);
            RemoteClientId = m_CollectorService.Subscribe(ConnectionInfo.ConnectionId, request);
          }
          else
          {
            ((IDuplexCollectorService)m_CollectorService).ReestablishBrokenDuplexConnection(ConnectionInfo.ConnectionId, RemoteClientId);
          }

          m_KeepAliveTimer.Start();
        }
      }
      catch (FaultException<SubscriptionRequestFault> fault)
      {
        // The id was refused, so it is dropped and the next retry, after ReconnectInterval, does a
        // full subscribe.
        RemoteClientId = null;
        FireCommunicationErrorEvent(fault.Message);
        m_ReconnectWithServerTimer.Start();
      }
      catch (FaultException<UnknownClientFault> fault)
      {
        RemoteClientId = null;
        FireCommunicationErrorEvent(fault.Message);
        m_ReconnectWithServerTimer.Start();
      }
      catch (FaultException<UnknownConnectionFault> fault)
      {
        // No retry timer is started here, so reconnect attempts stop after an unknown-connection
        // fault.
        FireCommunicationErrorEvent(fault.Message);
        AbortService();
      }
      catch (Exception ex)
      {
        // Any other failure keeps the id and retries after ReconnectInterval.
        FireCommunicationErrorEvent(ex.Message);
        m_ReconnectWithServerTimer.Start();
      }
    }


    private void KeepAlive()
    {
      // Set only after a successful ping, so the timer is restarted below only on that path; the
      // reconnect paths start their own timer.
      bool raiseKeepAlive = false;
      try
      {
        lock (m_ServiceLock)
        {
          // Abort the keep alive timer
          if (!m_IsConnected)
          {
            return;
          }

          // Connection with service is broken. Try to reestablish the connection.
          if (!IsServiceFunctional())
          {
            // ReconnectWithServer starts the keep-alive timer on success or the reconnect timer on
            // failure, so this method returns without restarting anything.
            ReconnectWithServer();
            return;
          }

          m_CollectorService.PingConnection(ConnectionInfo.ConnectionId, RemoteClientId);
          raiseKeepAlive = true;
        }
      }
      catch (FaultException<UnknownClientFault> fault)
      {
        // The client id is unknown to the service, so clearing it makes the reconnect do a fresh
        // Subscribe.
        RemoteClientId = null;
        FireCommunicationErrorEvent(fault.Message);
        AbortService();
        ReconnectWithServer();
      }
      catch (FaultException<UnknownConnectionFault> fault)
      {
        // The channel is aborted without a reconnect, and raiseKeepAlive stays false, so pinging
        // stops.
        FireCommunicationErrorEvent(fault.Message);
        AbortService();
      }
      catch (CommunicationException ex)
      {
        // Transport failures keep the id, so the reconnect tries ReestablishBrokenDuplexConnection
        // first.
        FireCommunicationErrorEvent(ex.Message);
        AbortService();
        ReconnectWithServer();
      }
      catch (TimeoutException ex)
      {
        FireCommunicationErrorEvent(ex.Message);
        AbortService();
        ReconnectWithServer();
      }

      // Restart the keep alive timer
      if (m_IsConnected)
      {
        // Start timer
        if (raiseKeepAlive)
        {
          m_KeepAliveTimer.Start();
        }
      }
    }


    private void OnCollectorEvent(object sender, NewConnectionEventEventArgs e)
    {
      // Handled on a thread-pool task so the service callback returns without waiting for
      // HandleConnectionEvent; the enum value is passed as the task state.
      Task.Factory.StartNew(state =>
      {
        HandleConnectionEvent((EConnectionEvent)state);
      },
      e.ConnectionEvent);
    }


    private void OnControlProgress(object sender, RemoteStatusUpdateEventArgs e)
    {
      FireRemoteStatusUpdateEvent(e.Status, e.StartTime, e.Timeout);
    }


    private void OnReconnectWithServerTimerElapsed(object sender, ElapsedEventArgs e)
    {
      ReconnectWithServer();
    }


    private void OnKeepAliveTimerElapsed(object sender, ElapsedEventArgs e)
    {
      KeepAlive();
    }

    #endregion
  }
}
