using System;
using DALRIZO.Realtime.ClientInterface.DataContracts.DataTransfer;
using DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl;
using DALRIZO.Realtime.ClientInterface.DataContracts.Notifications;

namespace DALRIZO.Realtime.ClientInterface
{
  /// <summary>
  /// Provides data for a NewDataMessageEvent.
  /// </summary>
  public class NewDataMessageEventArgs : EventArgs
  {
    /// <summary>
    /// The new data message.
    /// </summary>
    public DataContracts.DataMessage DataMessage { get; internal set; }
  }

  /// <summary>
  /// Provides data for a NewErrorMessageEvent.
  /// </summary>
  public class NewErrorMessageEventArgs : EventArgs
  {
    /// <summary>
    /// The new error message.
    /// </summary>
    public DataContracts.ErrorMessage ErrorMessage { get; internal set; }
  }

  /// <summary>
  /// Provides data for a NewDataTransferMessageEvent.
  /// </summary>
  public class NewDataTransferMessageEventArgs : EventArgs
  {
    /// <summary>
    /// The new data transfer message.
    /// </summary>
    public DataTransferResponseMessage ResponseMessage { get; internal set; }
  }

  /// <summary>
  /// Provides data for a NewResponseMessageEvent.
  /// </summary>
  public class NewResponseMessageEventArgs : EventArgs
  {
    /// <summary>
    /// The new response message.
    /// </summary>
    public ResponseMessage ResponseMessage { get; internal set; }
  }

  /// <summary>
  /// Provides data for a NewNotificatonMessageEvent.
  /// </summary>
  public class NewNotificationMessageEventArgs : EventArgs
  {
    /// <summary>
    /// The new notification message.
    /// </summary>
    public NotificationMessage NotificationMessage { get; internal set; }
  }

  /// <summary>
  /// Provides data for a NewConnectionEventEvent.
  /// </summary>
  public class NewConnectionEventEventArgs : EventArgs
  {
    /// <summary>
    /// The connection event.
    /// </summary>
    public DataContracts.EConnectionEvent ConnectionEvent { get; internal set; }
  }

  /// <summary>
  /// Provides data for a DataTransferError event.
  /// </summary>
  public class DataTransferErrorEventArgs : EventArgs
  {
    /// <summary>
    /// A string description of the error. Could be WCF error, could be app level error.
    /// </summary>
    public string ErrorMessage { get; internal set; }
  }

  /// <summary>
  /// Provides data for a DeviceControlError event.
  /// </summary>
  public class DeviceControlErrorEventArgs : EventArgs
  {
    /// <summary>
    /// A string description of the error. Could be WCF error, could be app level error.
    /// </summary>
    public string ErrorMessage { get; internal set; }
  }


  /// <summary>
  /// Provides data for a CommunicationError event.
  /// </summary>
  public class CommunicationErrorEventArgs : EventArgs
  {
    /// <summary>
    /// A string description of the error. Could be WCF error, could be app level error.
    /// </summary>
    public string ErrorMessage { get; internal set; }
  }


  /// <summary>
  /// Provides data for a RemoteStatusUpdate event.
  /// </summary>
  public class RemoteStatusUpdateEventArgs : EventArgs
  {
    /// <summary>
    /// The status in Xml format from the server control activity.
    /// </summary>
    public string Status { get; internal set; }

    /// <summary>
    /// The start time of the activity, if known. Null if not known (as when attaching as a new activity, since we don't know the start of the activity at that point).
    /// </summary>
    public DateTime? StartTime { get; internal set; }

    /// <summary>
    /// The timeout of the activity, if known. Null if not known (as when attaching as a new activity, since we don't know the timeout of the activity at that point).
    /// </summary>
    public DateTime? Timeout { get; internal set; }
  }
}
