/*
 * Wraps a device reply. The constructor keeps the reply's XML and copies the first return entry's
 * id, success flag, info text and return values into a list and an id-keyed dictionary. For
 * successful replies only, SetResponseContent then runs the ParseReturnValues hook, which derived
 * responses override using the protected ParseReturnValue helpers over that dictionary. A parse
 * failure is recorded in ValidResponseDetails instead of being thrown. The known-types list lets
 * the data-contract serializer handle every derived response through this base type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using DALRIZO.Realtime.ClientInterface.Utilities;
using DALRIZO.Realtime.RTOutSchema;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl
{
	[Serializable]
	[KnownType("GetKnownTypes")]
	[DataContract(Name = "ResponseMessage", Namespace = Constants.ServiceNamespace)]
	public class ResponseMessage : Message
	{
		/// <summary>
		/// Computed once, when the type is first used, by scanning the executing assembly for types
		/// with ResponseMessage somewhere above them in the inheritance chain; ResponseMessage
		/// itself is not included.
		/// </summary>
		private static readonly Type[] s_KnownTypes = Assembly
			.GetExecutingAssembly()
			.GetTypes()
			.Where(IsSubClassOfThisClass)
			.ToArray();

		private List<ResponseReturnValue> m_ReturnValues;

		private Dictionary<int, ResponseReturnValue> m_ReturnValuesDictionary;

		[DataMember]
		public string XmlData { get; private set; }

		[DataMember]
		public int CommandId { get; private set; }

		[DataMember]
		public bool Success { get; private set; }

		[DataMember]
		public string SuccessDetails { get; private set; }

		[DataMember]
		public bool ValidResponse { get; private set; }

		[DataMember]
		public string ValidResponseDetails { get; private set; }

		[DataMember]
		public List<ResponseReturnValue> ReturnValues { get { return m_ReturnValues; } private set { m_ReturnValues = value; } }

		internal ResponseMessage(Device device)
		{
			XmlData = device.Serialize();
			SetResponseData(device);
		}

		[Obsolete("ResponseMessage is a base class. Consider using derived response classes with direct access to return values.")]
		public ResponseReturnValue[] GetReturnValues()
		{
			return m_ReturnValues.ToArray();
		}

		[Obsolete("ResponseMessage is a base class. Consider using derived response classes with direct access to return values.")]
		public Dictionary<int, ResponseReturnValue> GetReturnValuesDictionary()
		{
			var result = new Dictionary<int, ResponseReturnValue>(m_ReturnValues.Count);

			foreach (var returnValue in m_ReturnValues)
			{
				result.Add(returnValue.Id, returnValue);
			}

			return result;
		}

		public override string ToString()
		{
			return XmlData;
		}

		public Device Deserialize()
		{
			return Serializer.Deserialize<Device>(XmlData);
		}

		/// <summary>
		/// ValidResponse stays false when the reply reports failure or parsing throws. For example,
		/// in SetSystemConfigResponseMessage a missing id 1 makes ValidResponseDetails end with
		/// "Unable to find return value 'Configuration Timestamp'."
		/// </summary>
		internal void SetResponseContent()
		{
			if (!Success)
			{
				return;
			}

			try
			{
				ParseReturnValues();
			}
			catch (Exception ex)
			{
				ValidResponseDetails = "The device response was not on the expected format: " + ex.Message;
				return;
			}
			ValidResponse = true;
		}

		internal static Type[] GetKnownTypes()
		{
			return s_KnownTypes;
		}

		/// <summary>
		/// Empty by default, so a plain ResponseMessage with a successful reply is always marked
		/// valid.
		/// </summary>
		protected virtual void ParseReturnValues(){
		}

		protected T ParseReturnValue<T>(int returnValueId, string description)
		{
			if (!m_ReturnValuesDictionary.ContainsKey(returnValueId))
			{
				throw new InvalidOperationException("Unable to find return value '" + description + "'.");
			}

			return (T)ParseValueType<T>(m_ReturnValuesDictionary[returnValueId].Value);
		}

		/// <summary>
		/// Unlike ParseReturnValue, an absent id is not an error here: defaultValue is returned
		/// instead.
		/// </summary>
		protected T ParseReturnValueOrReturnDefault<T>(int returnValueId, T defaultValue)
		{
			return !m_ReturnValuesDictionary.ContainsKey(returnValueId)
				       ? defaultValue
				       : (T) ParseValueType<T>(m_ReturnValuesDictionary[returnValueId].Value);
		}


		protected List<T> ParseReturnValueList<T>(int returnValueId, string description)
		{
			if (!m_ReturnValuesDictionary.ContainsKey(returnValueId))
			{
				throw new InvalidOperationException("Unable to find return value '" + description + "'.");
			}

			return (List<T>)ParseValueTypeList<T>(m_ReturnValuesDictionary[returnValueId].Value);
		}

		/// <summary>
		/// An absent id yields null instead of an exception.
		/// </summary>
		protected List<T> ParseReturnValueListOrReturnNull<T>(int returnValueId)
		{
			if (!m_ReturnValuesDictionary.ContainsKey(returnValueId))
			{
				return null;
			}

			return (List<T>)ParseValueTypeList<T>(m_ReturnValuesDictionary[returnValueId].Value);
		}

		/// <summary>
		/// Only the first Return entry is read; any further entries are ignored. A null
		/// ReturnValues leaves both collections empty. A repeated return value id makes the
		/// dictionary Add throw, which fails construction.
		/// </summary>
		private void SetResponseData(Device device)
		{ 
			CommandId = device.Response.Return[0].ID;
			Success = device.Response.Return[0].Success;
			SuccessDetails = device.Response.Return[0].Info;
			m_ReturnValues = new List<ResponseReturnValue>();
			m_ReturnValuesDictionary = new Dictionary<int, ResponseReturnValue>();

			if (device.Response.Return[0].ReturnValues == null)
			{
				return;
			}

			foreach (var currentReturnValue in device.Response.Return[0].ReturnValues)
			{
				var returnValue = new ResponseReturnValue(currentReturnValue.ID,
				                     currentReturnValue.Descr,
				                     currentReturnValue.Type,
				                     currentReturnValue.Value);

				m_ReturnValues.Add(returnValue);
				m_ReturnValuesDictionary.Add(currentReturnValue.ID, returnValue);
			}
		}

		/// <summary>
		/// Walks up the base types: a type qualifies if its own base, or the base of any ancestor,
		/// is ResponseMessage. Interfaces and other types with no base type stop at the null check
		/// and return false.
		/// </summary>
		private static bool IsSubClassOfThisClass(Type typeToCheck)
		{
			while (typeToCheck != typeof(object))
			{
				if (typeToCheck.BaseType == typeof(ResponseMessage))
				{
					return true;
				}

				if (typeToCheck.BaseType == null)
				{
					break;
				}

				typeToCheck = typeToCheck.BaseType;
			}

			return false;
		}
	}
}
