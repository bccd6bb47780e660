using System;
using System.Runtime.Serialization;
using DALRIZO.Realtime.RTOutSchema;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.Notifications
{
  /// <summary>
  /// Represents a RAM notification message.
  /// </summary>
  [Serializable]
  [DataContract(Namespace = "http://www.dalrizo.no/CollectorService")]
  public class RAMStatusChangedNotificationMessage : NotificationMessage
  {
    #region Properties

    /// <summary>
    /// The status of the RAM.
    /// </summary>
    [DataMember]
    public EMemoryStatus Status { get; private set; }


    /// <summary>
    /// The total size of the RAM.
    /// </summary>
    [DataMember]
    public int TotalSize { get; private set; }


    /// <summary>
    /// The amount of available RAM.
    /// </summary>
    [DataMember]
    public int AvailableSize { get; private set; }

    #endregion

    #region Constructors

    internal RAMStatusChangedNotificationMessage(Device device)
      : base(device)
    {
    }

    #endregion

    #region Protected function overrides

    /// <summary>
    /// Ids 0, 1 and 2 are optional; missing ones leave Status as Ok and both sizes as 0.
    /// </summary>
    protected override void ParseNotificationValues()
    {
      Status = ParseNotificationValueOrReturnDefault(0, EMemoryStatus.Ok);
      TotalSize = ParseNotificationValueOrReturnDefault(1, 0);
      AvailableSize = ParseNotificationValueOrReturnDefault(2, 0);
    }

    #endregion
  }
}
