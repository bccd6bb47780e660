using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using DALRIZO.Realtime.ClientInterface.Utilities;
using DALRIZO.Realtime.RTOutSchema;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.Notifications
{
  /// <summary>
  /// Represents a notification message.
  /// </summary>
  [Serializable]
  [DataContract(Name = "NotificationMessage", Namespace = "http://www.dalrizo.no/CollectorService")]
  [KnownType("GetKnownTypes")]
  public class NotificationMessage : Message
  {
    /// <summary>
    /// Every type in this assembly that derives from NotificationMessage, at any depth, is
    /// collected once at type load and handed to the data contract serializer through
    /// GetKnownTypes, so a new subclass is picked up without registering it.
    /// </summary>
    private static readonly Type[] s_KnownTypes = Assembly.GetExecutingAssembly().GetTypes().Where(IsSubClassOfThisClass).ToArray();

    private Dictionary<int, NotificationMessageValue> m_NotificationValuesDictionary; // This is to allow the client to access a message value directly

    #region Properties

    /// <summary>
    /// The raw XML data.
    /// </summary>
    [DataMember]
    public string XmlData { get; private set; }


    /// <summary>
    /// The type of the notification.
    /// </summary>
    [DataMember]
    public ENotificationType NotificationType { get; private set; }

    
    /// <summary>
    /// The severity level of the notification.
    /// </summary>
    [DataMember]
    public ENotificationLevel NotificationLevel { get; private set; }


    /// <summary>
    /// The description of the notification message.
    /// </summary>
    [DataMember]
    public string NotificationDescription { get; private set; }


    /// <summary>
    /// The text supplement of the notification message.
    /// </summary>
    [DataMember]
    public string NotificationInfo { get; private set; }

    #endregion

    #region Constructors

    /// <summary>
    /// Only a Device is accepted, and its XML form is stored before parsing, so XmlData and
    /// Deserialize always reflect the whole device, not just the first notification.
    /// </summary>
    internal NotificationMessage(Device device)
    {
      XmlData = device.Serialize();

      // This runs inside the base constructor, so an override of ParseNotificationValues sees none
      // of the derived constructor's work, and no field initializer in a subclass may be read
      // there.
      SetNotificationData(device);
    }

    #endregion


    #region Public member functions

    /// <summary>
    /// Returns the dictionary of NotificationMessageValues contained in the message.
    /// </summary>
    /// <returns></returns>
    public Dictionary<int, NotificationMessageValue> GetNotificationValuesDictionary()
    {
      // Return a copy of the dictionary of message values.
      return new Dictionary<int, NotificationMessageValue>(m_NotificationValuesDictionary);
    }

    /// <summary>
    /// Returns a string that represents the message's Xml data.
    /// </summary>
    /// <returns>A string that represents the message's Xml data.</returns>
    public override string ToString()
    {
      return XmlData;
    }


    /// <summary>
    /// Deserializes the Xml data stored in the message to a Device object.
    /// </summary>
    /// <returns>The deserialized Device object.</returns>
    public Device Deserialize()
    {
      return Serializer.Deserialize<Device>(XmlData);
    }

    internal static Type[] GetKnownTypes()
    {
      return s_KnownTypes;
    }

    #endregion

    #region Protected member functions

    protected virtual void ParseNotificationValues()
    {
    }

    /// <summary>
    /// Throws when the id is absent; use the OrReturnDefault variant for optional values.
    /// </summary>
    protected T ParseNotificationValue<T>(int notificationValueId, string description)
    {
      if (!m_NotificationValuesDictionary.ContainsKey(notificationValueId))
      {
        throw new InvalidOperationException("Unable to find notification value '" + description + "'.");
      }

      return (T)ParseValueType<T>(m_NotificationValuesDictionary[notificationValueId].Value);
    }

    /// <summary>
    /// The default is returned only when the id is absent; a value that is present but fails to
    /// parse still throws.
    /// </summary>
    protected T ParseNotificationValueOrReturnDefault<T>(int notificationValueId, T defaultValue)
    {
      if (!m_NotificationValuesDictionary.ContainsKey(notificationValueId))
      {
        return defaultValue;
      }

      return (T)ParseValueType<T>(m_NotificationValuesDictionary[notificationValueId].Value);
    }

    protected List<T> ParseNotificationValueList<T>(int notificationValueId, string description)
    {
      if (!m_NotificationValuesDictionary.ContainsKey(notificationValueId))
      {
        throw new InvalidOperationException("Unable to find notification value '" + description + "'.");
      }

      return (List<T>)ParseValueTypeList<T>(m_NotificationValuesDictionary[notificationValueId].Value);
    }

    /// <summary>
    /// Returns null, not an empty list, when the id is absent, so callers must check for null.
    /// </summary>
    protected List<T> ParseNotificationValueListOrReturnNull<T>(int notificationValueId)
    {
      if (!m_NotificationValuesDictionary.ContainsKey(notificationValueId))
      {
        return null;
      }

      return (List<T>)ParseValueTypeList<T>(m_NotificationValuesDictionary[notificationValueId].Value);
    }

    #endregion

    #region Private member functions

    private void SetNotificationData(Device device)
    {
      // With no notifications the method returns before the dictionary is created, so every member
      // that reads m_NotificationValuesDictionary will fail on such a message.
      if ((device.Notifications == null) || (device.Notifications.Count < 1))
      {
        return;
      }

      // Only the first notification is used; any further entries in the device are ignored apart
      // from XmlData.
      Notification firstNotification = device.Notifications[0];

      NotificationType = (ENotificationType)firstNotification.ID;

      // An empty or missing description falls back to the enum name, for example "Information"
      // style names, so NotificationDescription is never empty once a notification exists.
      if(String.IsNullOrEmpty(firstNotification.Descr))
      {
        NotificationDescription = NotificationType.ToString();
      }
      else
      {
        NotificationDescription = firstNotification.Descr;
      }

      // Without LevelSpecified the serialized Level holds only its default, so Information is used
      // instead.
      if (firstNotification.LevelSpecified)
      {
        NotificationLevel = (ENotificationLevel)firstNotification.Level;
      }
      else
      {
        NotificationLevel = ENotificationLevel.Information;
      }

      NotificationInfo = firstNotification.Info;
      
      m_NotificationValuesDictionary = new Dictionary<int, NotificationMessageValue>();

      if (firstNotification.NotificationValues == null)
      {
        return;
      }

      foreach (NotificationValue nValue in firstNotification.NotificationValues)
      {
        // Null entries are skipped, but two values with the same id make Add throw and abort
        // construction of the message.
        if (nValue == null) continue;

        NotificationMessageValue messageValue = new NotificationMessageValue(nValue.ID, nValue.Descr, nValue.Type, nValue.Value);
        m_NotificationValuesDictionary.Add(messageValue.Id, messageValue);
      }

      // Called only after the dictionary is filled, so subclasses can look up any value id here.
      ParseNotificationValues();
    }

    /// <summary>
    /// Walks the base chain; a type whose direct or indirect base is NotificationMessage counts,
    /// but NotificationMessage itself does not.
    /// </summary>
    private static bool IsSubClassOfThisClass(Type typeToCheck)
    {
      while (typeToCheck != typeof(object))
      {
        if (typeToCheck.BaseType == null)
        {
          break;
        }

        // Subclass of NotificationMessage
        if (typeToCheck.BaseType == typeof(NotificationMessage))
        {
          return true;
        }

        typeToCheck = typeToCheck.BaseType;
      }

      return false;
    }
    #endregion
  }
}
