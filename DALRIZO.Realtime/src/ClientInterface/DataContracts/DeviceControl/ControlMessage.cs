using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using DALRIZO.Realtime.ClientInterface.Utilities;
using DALRIZO.Realtime.RTControlSchema;
using System.Text;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl
{
  /// <summary>
  /// Base class for control messages.
  /// </summary>
  [Serializable]
  [DataContract(Name = "ControlMessage", Namespace = "http://www.dalrizo.no/CollectorService")]
  [KnownType("GetKnownTypes")]
  public abstract class ControlMessage : EntityBase
  {
    /// <summary>
    /// Every ControlMessage subclass in this assembly is found once and handed to the data contract
    /// serializer through GetKnownTypes.
    /// </summary>
    private static readonly Type[] s_KnownTypes = Assembly.GetExecutingAssembly().GetTypes().Where(IsSubClassOfThisClass).ToArray();

    #region Constants

    protected const int MinimumProcessingTime = 5000;  // 5 sec
    protected const int TypicalResponseSize = 10000;  // 10 KB

    #endregion

    #region Properties

    /// <summary>
    /// The id of the command as described in RTControlSchema.
    /// </summary>
    [DataMember(IsRequired = true)]
    public ECommandType CommandId { get;set; }


    /// <summary>
    /// The description of the command.
    /// </summary>
    [DataMember]
    public string Description { get; set; }

    
    /// <summary>
    /// The id of the control message.
    /// </summary>
    [DataMember(IsRequired = true)]
    public string ControlId { get; set; }


    /// <summary>
    /// The id of the client connected to the service the controlmessage was send from.
    /// </summary>
    [DataMember(IsRequired = true)]
    public Guid ConnectionId { get; set; }


    /// <summary>
    /// The id of the client the control message was send from.
    /// </summary>
    [DataMember(IsRequired = true)]
    public string ClientId { get; set; }

    
    /// <summary>
    /// The estimated size of the response from the device.
    /// Note: Do NOT change the default value. This is necessary for WCF to work.
    /// The property is set in code after the message is returned by the service.
    /// </summary>
    [DataMember]
    public int ExpectedResponseSize { get; set; }

    
    /// <summary>
    /// The estimated processing time of the control command.
    /// Note: Do NOT change the default value. This is necessary for WCF to work.
    /// The property is set in code after the message is returned by the service.
    /// </summary>
    [DataMember]
    public int ExpectedProcessingTime { get; set; }

    #endregion

    #region Constructors

    /// <summary>
    /// These defaults, 10000 bytes and 5000 ms, also apply before the service returns a message.
    /// </summary>
    protected ControlMessage()
    {
      ExpectedResponseSize = TypicalResponseSize;
      ExpectedProcessingTime = MinimumProcessingTime;
    }
    #endregion


    #region Virtual member funcitons

    /// <summary>
    /// Generates the Xml data to be sent.
    /// </summary>
    /// <returns></returns>
    public virtual Control GenerateMessage()
    {
      // The time is in UTC so it does not depend on the client's time zone.
      var result = new Control
                     {
                       ID = ControlId, 
                       From = ClientId, 
                       Time = DateTime.UtcNow
                     };

      // there must always be at least one command in a control message
      var command = new Command
                      {
                        ID = (int)CommandId,
                        Descr = Description
                      };

      result.Commands = new List<Command> { command };
      return result;
    }

    #endregion


    public override string ToString()
    {
      return Description;
    }

    internal static Type[] GetKnownTypes()
    {
      return s_KnownTypes;
    }

    #region Protected member functions

    protected static string GetArray(ICollection<int> values)
    {
      // If the list is empty, return with empty string.
      if (values == null || values.Count == 0)
      {
        return string.Empty;
      }

      var sb = new StringBuilder();
      foreach (var value in values)
      {
        sb.Append(value.ToInvString() + ";");
      }

      // Drops the trailing separator: values 1, 2, 3 give "1;2;3".
      return sb.ToString(0, sb.Length - 1);
    }

    protected static string GetArray(ICollection<double> values)
    {
      // If the list is empty, return with empty string.
      if (values == null || values.Count == 0)
      {
        return string.Empty;
      }

      var sb = new StringBuilder();
      foreach (var doubleValue in values)
      {
        // The cast truncates toward zero, so 2.9 becomes 2 and -2.9 becomes -2.
        var value = (int)doubleValue;
        sb.Append(value.ToInvString() + ";");
      }

      return sb.ToString(0, sb.Length - 1);
    }

    #endregion

    #region Private member functions

    private static bool IsSubClassOfThisClass(Type typeToCheck)
    {
      while (typeToCheck != typeof(object))
      {
        if (typeToCheck.BaseType == null)
        {
          break;
        }

        // Subclass of ControlMessage
        if (typeToCheck.BaseType == typeof(ControlMessage))
        {
          return true;
        }

        typeToCheck = typeToCheck.BaseType;
      }

      return false;
    }
    #endregion
  }

  /// <summary>
  /// Represents control message for stopping a group recorder.
  /// </summary>
  [Serializable]
  [DataContract(Namespace = "http://www.dalrizo.no/CollectorService")]
  public class StopGroupRecorderControlMessage : ControlMessage
  {
    #region Properties

    /// <summary>
    /// The indexes of the group recorders to stop.
    /// </summary>
    [DataMember]
    public List<int> GroupIndexes { get; private set; }

    #endregion

    public StopGroupRecorderControlMessage()
    {
      CommandId = ECommandType.StopGroupRecorder;
      Description = "Stop Group Recorder";
      GroupIndexes = new List<int>();
    }

    public override Control GenerateMessage()
    {
      var message = base.GenerateMessage();

      // An empty index list yields an empty string argument.
      var argument = new CommandArgument(0, "VT_ARRAY|VT_I4", GetArray(GroupIndexes), "Group Indexes");

      // The base class always creates exactly one command, so index 0 is present.
      message.Commands[0].Argument = new List<CommandArgument>{argument};

      return message;
    }
  }
}
