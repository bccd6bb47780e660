/*
 * Receives the collector service's duplex callbacks and re-raises each one as an event.
 * InProcessDuplexClient subscribes to these events.
 */
namespace DALRIZO.Realtime.ClientInterface.ServiceContracts
{
    using System;
    using System.ServiceModel;
    using DALRIZO.Realtime.ClientInterface.Utilities;
    using DALRIZO.Realtime.ClientInterface.DataContracts;

    /// <summary>
    /// With UseSynchronizationContext false and ConcurrencyMode.Multiple, WCF may call these
    /// methods on any thread and at the same time. Event handlers must cope with that.
    /// </summary>
    [CallbackBehavior(UseSynchronizationContext=false, ConcurrencyMode=ConcurrencyMode.Multiple)]
    public class DuplexCollectorServiceCallback : IDuplexCollectorServiceCallback
    {
        #region IDuplexCollectorServiceCallback Members

        public event EventHandler<NewConnectionEventEventArgs> ConnectionEvent;
        public event EventHandler<RemoteStatusUpdateEventArgs> ControlProgress;

        public void ReportConnectionEvent(EConnectionEvent connectionEvent)
        {
            ConnectionEvent.SafeFire(this, new NewConnectionEventEventArgs() { ConnectionEvent = connectionEvent });
        }

        public void ReportControlProgress(RemoteStatusInfo info)
        {
            // info must not be null, because its properties are read before SafeFire is reached.
            ControlProgress.SafeFire(this, new RemoteStatusUpdateEventArgs() { StartTime = info.OperationStarted, Timeout = info.OperationTimeout, Status = info.Status });
        }

        #endregion
    }
}
