using System;

namespace DALRIZO.Realtime.ClientInterface.Clients
{
  /// <summary>
  /// Represents the settings used by an client.
  /// </summary>
  public class ClientSettings : IDeepCloneable<ClientSettings>
  {
    #region Properties

    /// <summary>
    /// The adress of the collecting service's endpoint.
    /// </summary>
    public string EndpointAddress { get; set; }


    /// <summary>
    /// The name of the client associated with these settings.
    /// </summary>
    public string ClientName { get; set; }


    /// <summary>
    /// Determines whether the connection should revert to an air connection if interrupted or not.
    /// </summary>
    public bool PersistClientConnection { get; set; }


    /// <summary>
    /// The access level of the client associated with these settings.
    /// </summary>
    public DALRIZO.Realtime.ClientInterface.DataContracts.EAccessLevel AccessLevel { get; set; }


    /// <summary>
    /// The password used when accessing access level 1 (RTtarget maintenance).
    /// </summary>
    public string Password { get; set; }


    /// <summary>
    /// Determines if the current session's message queue should be added on subscribe or not.
    /// </summary>
    public bool IncludeCurrentMessageQueueOnSubscribe { get; set; }


    /// <summary>
    /// The time between each connection stat request to the service.
    /// </summary>
    public TimeSpan CollectorServicePollInterval { get; set; }


    /// <summary>
    /// The time between each reconnect to the service if a connection is lost.
    /// </summary>
    public TimeSpan ReconnectInterval { get; set; }

    #endregion

    #region Constructors

    public ClientSettings(string clientName, string endpointAddress)
    {
      EndpointAddress = endpointAddress;
      ClientName = clientName;
      // Defaults: persistent connection, User access, no password, no queued messages on
      // subscribe, 2 second polling and 5 second reconnect spacing.
      PersistClientConnection = true;
      AccessLevel = DALRIZO.Realtime.ClientInterface.DataContracts.EAccessLevel.User;
      Password = null;
      IncludeCurrentMessageQueueOnSubscribe = false;
      CollectorServicePollInterval = TimeSpan.FromSeconds(2);
      ReconnectInterval = TimeSpan.FromSeconds(5);
    }

    #endregion

    #region Implementation of IDeepCloneable<out ClientSettings>

    /// <summary>
    /// Every member is a string, an enum, a bool or a TimeSpan, so copying the values gives an
    /// independent instance.
    /// </summary>
    public ClientSettings DeepClone()
    {
      return new ClientSettings(ClientName, EndpointAddress)
          {
            PersistClientConnection = PersistClientConnection,
            AccessLevel = AccessLevel,
            Password = Password,
            IncludeCurrentMessageQueueOnSubscribe = IncludeCurrentMessageQueueOnSubscribe,
            CollectorServicePollInterval = CollectorServicePollInterval,
            ReconnectInterval = ReconnectInterval
          };
    }
    #endregion
  }
}
