/*
 * Turns a collector service that also implements IDuplexCollectorService into a client that gets
 * pushed events instead of polling. The constructor stores the service and wires a
 * DuplexCollectorServiceCallback to two handlers here. Connect hands that callback to Subscribe
 * and keeps the returned RemoteClientId. AbortWaitForResponse and IncreaseResponseTimeout send
 * that id back with ConnectionInfo.ConnectionId. Pushed connection events make the base class
 * check its data, notification or error queue, and control progress is re-raised as a remote
 * status update. Dispose runs once: it unsubscribes and then detaches both handlers.
 */
namespace DALRIZO.Realtime.ClientInterface.Clients
{
    using System;
    using DALRIZO.Realtime.ClientInterface.DataContracts;
    using DALRIZO.Realtime.ClientInterface.ServiceContracts;

    public sealed class InProcessDuplexClient : Client, IDuplexClient
    {
        /// <summary>
        /// Created in the constructor and passed to the service on each Connect. Dispose sets it to
        /// null after removing this client's handlers.
        /// </summary>
        private DuplexCollectorServiceCallback m_DuplexCollectorServiceCallback;
        /// <summary>
        /// Guards Dispose so the base dispose, Disconnect and handler removal run at most once,
        /// even if Dispose is called again.
        /// </summary>
        private bool m_Disposed;

        /// <summary>
        /// Initializes the <see cref="InProcessDuplexClient"/> class.
        /// </summary>
        /// <param name="connectionInfo">The connection info.</param>
        /// <param name="clientSettings">The client settings.</param>
        /// <param name="collectorService">The collector service contract.</param>
        public InProcessDuplexClient(ConnectionInfo connectionInfo, ClientSettings clientSettings, ICollectorService collectorService)
            : base(connectionInfo, clientSettings)
        {
            // m_CollectorService is declared in the base class as ICollectorService. Every duplex
            // call casts it to IDuplexCollectorService, so a service without that interface is
            // accepted here and then fails with InvalidCastException on Connect or the other
            // calls.
            m_CollectorService = collectorService;

            // The handlers are attached here, before Connect gives the callback to the service, so
            // every report made through it reaches this client.
            m_DuplexCollectorServiceCallback = new DuplexCollectorServiceCallback();
            m_DuplexCollectorServiceCallback.ControlProgress += OnControlProgress;
            m_DuplexCollectorServiceCallback.ConnectionEvent += OnCollectorEvent;
        }

        protected override void Dispose(bool disposing)
        {
            if (m_Disposed == false)
            {
                // The flag is set right after the base dispose. A repeated call, or one with
                // disposing false, never reaches Disconnect or handler removal.
                base.Dispose(disposing);
                m_Disposed = true;

                if (disposing == true)
                {
                    // Unsubscribes before the handlers are detached, so the service is told to
                    // stop while this client still listens.
                    Disconnect();

                    // The field is null after the first full dispose, and this check keeps a later
                    // path from dereferencing it.
                    if (m_DuplexCollectorServiceCallback != null)
                    {
                        m_DuplexCollectorServiceCallback.ControlProgress -= OnControlProgress;
                        m_DuplexCollectorServiceCallback.ConnectionEvent -= OnCollectorEvent;
                        m_DuplexCollectorServiceCallback = null;
                    }
                }
            }
        }

        /// <summary>
        /// Initializes a duplex connection to the collector service. The connection remains active until <see cref="Disconnect"/> is called.
        /// </summary>
        public override void Connect()
        {
            // Builds the subscription from ClientName, AccessLevel, the password and two settings
            // flags. DisableClientTimeout is always true for this client.
            SubscriptionRequest subscriptionRequest = new SubscriptionRequest(ClientName, AccessLevel, m_ClientSettings.Password)
            {
                IncludeCurrentQueue = m_ClientSettings.IncludeCurrentMessageQueueOnSubscribe,
                PersistClientConnection = m_ClientSettings.PersistClientConnection,
                DisableClientTimeout = true
            };
            // The id returned by Subscribe is what AbortWaitForResponse and
            // IncreaseResponseTimeout send back to identify this subscriber.
            RemoteClientId = ((IDuplexCollectorService)m_CollectorService).Subscribe(ConnectionInfo.ConnectionId, subscriptionRequest, m_DuplexCollectorServiceCallback);
        }

        /// <summary>
        /// Ends a connection to the collector service.
        /// </summary>
        public override void Disconnect()
        {
            UnsubscribeFromService();
        }

        /// <summary>
        /// Sends the current RemoteClientId, which Connect sets.
        /// </summary>
        public void AbortWaitForResponse()
        {
            ((IDuplexCollectorService)m_CollectorService).AbortWaitForResponse(ConnectionInfo.ConnectionId, RemoteClientId);
        }

        /// <summary>
        /// Passes time through unchanged; this method does no range check.
        /// </summary>
        public void IncreaseResponseTimeout(TimeSpan time)
        {
            ((IDuplexCollectorService)m_CollectorService).IncreaseWaitForResponseTimeout(ConnectionInfo.ConnectionId, RemoteClientId, time);
        }

        private void OnCollectorEvent(object sender, NewConnectionEventEventArgs e)
        {
            // Each of the three message kinds maps to its own base-class queue check with true.
            // Any other EConnectionEvent value falls to default and is ignored.
            switch (e.ConnectionEvent)
            {
                default:
                    break;

                case EConnectionEvent.NewDataMessage:
                    CheckDataQueue(true);
                    break;

                case EConnectionEvent.NewNotificationMessage:
                    CheckNotificationQueue(true);
                    break;

                case EConnectionEvent.NewErrorMessage:
                    CheckErrorQueue(true);
                    break;
            }
        }

        /// <summary>
        /// Forwards status, start time and timeout unchanged from the callback's event arguments.
        /// </summary>
        private void OnControlProgress(object sender, RemoteStatusUpdateEventArgs e)
        {
            FireRemoteStatusUpdateEvent(e.Status, e.StartTime, e.Timeout);
        }
    }
}
