/*
 * Keeps a subscription alive by polling. Connect subscribes and starts a one-shot timer, and each
 * tick runs Poll on a thread-pool thread. Under m_ServiceLock, Poll repairs the channel or
 * subscription, pings, and reads connection events; outside the lock it raises them and drains the
 * three queues. Disconnect clears m_IsConnected and ends the subscription under the same lock,
 * which stops further polls.
 */
using System;
using System.ServiceModel;
using System.Timers;
using DALRIZO.Realtime.ClientInterface.DataContracts;
using DALRIZO.Realtime.ClientInterface.DataContracts.Faults;
using DALRIZO.Realtime.ClientInterface.ServiceContracts;

namespace DALRIZO.Realtime.ClientInterface.Clients
{
  /// <summary>
  /// Client for http addresses, where the service cannot call back: every poll interval it pings
  /// the connection, reads the unread connection events and pulls the unread message queues.
  /// </summary>
  public class PollClient : Client
  {
    /// <summary>
    /// Created on the first Connect and reused for every later channel, including the ones Poll
    /// makes to replace broken ones; only Dispose aborts it.
    /// </summary>
    private ChannelFactory<ICollectorService> m_ChannelFactory;
    private Timer m_PollTimer;
    private bool m_Disposed;

    #region Constructors

    public PollClient(ConnectionInfo connectionInfo, ClientSettings clientSettings)
      : base(connectionInfo, clientSettings)
    {
      // One-shot; Poll restarts it, so polls never overlap.
      m_PollTimer = new Timer
                      {
                        AutoReset = false,
                        Interval = clientSettings.CollectorServicePollInterval.TotalMilliseconds
                      };
      m_PollTimer.Elapsed += OnPollTimerElapsed;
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
          // Disconnect must come first because it calls m_PollTimer.Stop, and the timer is set to
          // null below.
          Disconnect();
          if (m_PollTimer != null)
          {
            m_PollTimer.Elapsed -= OnPollTimerElapsed;
            m_PollTimer.Dispose();
            m_PollTimer = null;
          }
          if (m_ChannelFactory != null)
          {
            m_ChannelFactory.Abort();
            m_ChannelFactory = null;
          }
        }
      }
    }

    #region Public member functions

    public override void Connect()
    {
      if (m_IsConnected)
      {
        return;
      }

      m_IsConnected = true;

      if (m_ChannelFactory == null)
      {
        m_ChannelFactory = CollectorServiceHelper.CreateChannelFactory(m_ClientSettings.EndpointAddress);
      }

      // Channel and subscription are set together under the lock, so a Poll holding the same lock
      // never sees the new channel without its RemoteClientId.
      lock (m_ServiceLock)
      {
        m_CollectorService = m_ChannelFactory.CreateChannel();
        RemoteClientId = m_CollectorService.Subscribe(ConnectionInfo.ConnectionId, CreateSubscriptionRequest(false));
      }

      // Started only after Subscribe returns; if Subscribe throws, the exception leaves Connect
      // before any poll is scheduled.
      m_PollTimer.Start();
    }


    public override void Disconnect()
    {
      // Cleared first so a Poll already running skips its timer restart at the end.
      m_IsConnected = false;
      m_PollTimer.Stop();

      lock (m_ServiceLock)
      {
        // A failed unsubscribe or close aborts the channel instead. The finally block still clears
        // both fields, so the next Connect builds a fresh channel and subscription.
        try
        {
          UnsubscribeFromService();
          CloseService();
        }
        catch (Exception)
        {
          AbortService();
        }
        finally
        {
          RemoteClientId = null;
          m_CollectorService = null;
        }
      }
    }

    #endregion

    #region Private member functions

    private void Poll()
    {
      var pollAgain = true;
      try
      {
        System.Collections.Generic.IList<EConnectionEvent> connectionEvents;
        lock (m_ServiceLock)
        {
          if (!m_IsConnected)
          {
            // Returning here leaves the method, so the timer is not restarted either.
            return;
          }

          // A broken channel is replaced; the subscription is made again only when the service
          // no longer knows this client.
          if (!IsServiceFunctional())
          {
            // The old subscription is kept: RemoteClientId stays set and is reused on the new
            // channel.
            AbortService();
            m_CollectorService = m_ChannelFactory.CreateChannel();
          }
          // Empty after an UnknownClientFault (see below), which makes this poll subscribe again.
          if (String.IsNullOrEmpty(RemoteClientId))
          {
            RemoteClientId = m_CollectorService.Subscribe(ConnectionInfo.ConnectionId, CreateSubscriptionRequest(false));
          }

          m_CollectorService.PingConnection(ConnectionInfo.ConnectionId, RemoteClientId);
          connectionEvents = m_CollectorService.GetUnreadConnectionEvents(ConnectionInfo.ConnectionId, RemoteClientId);
        }

        foreach (var connectionEvent in connectionEvents)
        {
          // Message events are ignored here because all three queues are read below on every poll
          // anyway.
          if (connectionEvent == EConnectionEvent.ConnectionOpened || connectionEvent == EConnectionEvent.ConnectionClosed)
          {
            HandleConnectionEvent(connectionEvent);
          }
        }
        CheckDataQueue(true);
        CheckNotificationQueue(true);
        CheckErrorQueue(true);
      }
      catch (FaultException<SubscriptionRequestFault> fault)
      {
        FireCommunicationErrorEvent(fault.Message);
      }
      catch (FaultException<UnknownClientFault> fault)
      {
        // Clearing the id makes the next poll subscribe again.
        RemoteClientId = null;
        FireCommunicationErrorEvent(fault.Message);
      }
      catch (FaultException<UnknownConnectionFault> fault)
      {
        // The connection is gone for good: polling stops here.
        FireCommunicationErrorEvent(fault.Message);
        // This is the only case that ends polling while still connected.
        pollAgain = false;
      }
      catch (CommunicationException ex)
      {
        FireCommunicationErrorEvent(ex.Message);
        // An aborted channel is no longer Opened, so the next poll replaces it through
        // IsServiceFunctional.
        AbortService();
      }
      catch (TimeoutException ex)
      {
        FireCommunicationErrorEvent(ex.Message);
        AbortService();
      }

      // For example, after Disconnect during this poll, m_IsConnected is false and no further tick
      // is scheduled.
      if (pollAgain && m_IsConnected)
      {
        m_PollTimer.Start();
      }
    }


    private void OnPollTimerElapsed(object sender, ElapsedEventArgs e)
    {
      Poll();
    }

    #endregion
  }
}
