/*
 * Builds once, by reflection over this assembly, the list of types the data contract serializer
 * may meet in place of this base class, and hands it over through GetKnownTypes, which the
 * KnownType attribute names.
 */
namespace DALRIZO.Realtime.ClientInterface.DataContracts.DataTransfer
{
  using System;
  using System.Linq;
  using System.Reflection;
  using System.Runtime.Serialization;

  [DataContract(Name = "DataTransferMessageBase", Namespace = "http://www.dalrizo.no/CollectorService")]
  [KnownType("GetKnownTypes")]
  [Serializable]
  public abstract class DataTransferMessageBase
  {
    /// <summary>
    /// Known types: all types of this assembly derived from DataTransferCommandMessage.
    /// </summary>
    private static readonly Type[] s_KnownTypes = Assembly.GetExecutingAssembly().GetTypes().Where(IsSubClassOfThisClass).ToArray();

    internal static Type[] GetKnownTypes()
    {
      return s_KnownTypes;
    }

    private static bool IsSubClassOfThisClass(Type typeToCheck)
    {
      while (typeToCheck != typeof(object))
      {
        // Interfaces have no base type, so the walk stops here and the type is rejected.
        if (typeToCheck.BaseType == null)
        {
          break;
        }

        // Walking up the chain matches classes at any depth below DataTransferCommandMessage, but
        // never that class itself.
        if (typeToCheck.BaseType == typeof(DataTransferCommandMessage))
        {
          return true;
        }

        typeToCheck = typeToCheck.BaseType;
      }

      return false;
    }
  }
}
