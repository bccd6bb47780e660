using System;
using System.Runtime.Serialization;
using DALRIZO.Realtime.RTOutSchema;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.Notifications {

	/// <summary>
	/// Notification message sent when a reset is required after a flash process is completed.
	/// </summary>
	[Serializable]
	[DataContract(Namespace = NotificationMessage.ServiceNamespace)]
	public class FlashProcessCompletedNotificationMessage : NotificationMessage {
		/// <summary>
		/// Gets whether or not the recorder must be reset after completing the flash process.
		/// </summary>
		[DataMember]
		public bool ResetRequired { get; private set; }

		/// <summary>
		/// The constructor only passes the device to the base class. ResetRequired stays false
		/// until ParseNotificationValues runs.
		/// </summary>
		internal FlashProcessCompletedNotificationMessage(Device device)
			: base(device) {
		}
		/// <summary>
		/// Reads the value at position 0 and falls back to false, so a missing or unparsable value
		/// means no reset.
		/// </summary>
		protected override void ParseNotificationValues() {
			ResetRequired = ParseNotificationValueOrReturnDefault<bool>(0, false);
		}
	}

}
