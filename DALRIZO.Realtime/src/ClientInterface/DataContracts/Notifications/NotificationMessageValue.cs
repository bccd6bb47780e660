/*
 * Holds one notification value as an integer id and three strings. The internal constructor sets
 * all four, and the private setters are not used anywhere else in the class, so the values stay
 * fixed after construction.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.Notifications {
	[Serializable]
	[ImmutableObject(true)]
	[DataContract(Name = "NotificationMessageValue", Namespace = ServiceNamespace)]
	public sealed class NotificationMessageValue : EntityBase {

		[DataMember]
		public int Id { get; private set; } // id from notification information. see: ENotificationInformation

		[DataMember]
		public string Description { get; private set; }

		[DataMember]
		public string DataType { get; private set; }

		[DataMember]
		public string Value { get; private set; }

		/// <summary>
		/// Stores the arguments exactly as given, with no null checks or validation.
		/// </summary>
		internal NotificationMessageValue(int id, string descr, string dataType, string value) {
			Id = id;
			Description = descr;
			DataType = dataType;
			Value = value;
		}
	}
}
