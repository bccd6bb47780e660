using System;
using System.Runtime.Serialization;

namespace DALRIZO.Realtime.ClientInterface.DataContracts {
	[Serializable]
	[DataContract(Name = "ConnectionInfo", Namespace = ServiceNamespace)]
	public sealed class ConnectionInfo : EntityBase, IEquatable<ConnectionInfo> {
		/// <summary>
		/// Gets the ID of the port the device is connected on.
		/// </summary>
		[DataMember]
		public string DeviceId { get; internal set; }

		/// <summary>
		/// Gets a description of the device connected on the port.
		/// </summary>
		[DataMember]
		public string DeviceDescription { get; internal set; }

		/// <summary>
		/// Gets the ID of the connection.
		/// </summary>
		[DataMember]
		public string ConnectionId { get; internal set; }

		/// <summary>
		/// Gets the name of the connection.
		/// </summary>
		[DataMember]
		public string ConnectionName { get; internal set; }

		/// <summary>
		/// Gets the flag indicating whether the connction is open or closed.
		/// </summary>
		[DataMember]
		public bool PortIsOpen { get; internal set; }

		/// <summary>
		/// Gets the recommended flash timeout (in milliseconds), or 0 if there is no recommendation.
		/// </summary>
		[DataMember]
		public int RecommendedFlashNotificationTimeout { get; internal set; }

		/// <summary>
		/// Gets the format of incoming device data for this connection.
		/// </summary>
		[DataMember]
		public EInputFormat InputFormat { get; internal set; }

		/// <summary>
		/// Gets the connection method for connecting to the device.
		/// </summary>
		[DataMember]
		public EConnectionMethod ConnectionMethod {get; internal set;}

		/// <summary>
		/// Gets the baudrate to use when connecting through a serial port.
		/// </summary>
		[DataMember]
		public int SerialPortBaudRate { get; internal set; }

		/// <summary>
		/// Gets the time in milliseconds to wait to allow the device to wake up from sleep mode before trying to send commands to it.
		/// </summary>
		[DataMember]
		public int DeviceWakeUpTime { get; internal set; }

		/// <summary>
		/// Gets the timeout when waiting for responses on commands.
		/// </summary>
		[DataMember]
		public int MinimumResponseTimeout { get; internal set; }

		/// <summary>
		/// Gets whether file transfer is allowed for this connection.
		/// </summary>
		[DataMember]
		public bool FileTransferEnabled { get; internal set; }

		[DataMember]
		public ControlPanelProperties ControlPanelProperties { get; internal set; }

		internal ConnectionInfo() { }

		/// <summary>
		/// Identity is ConnectionId alone, so two instances with different names or ports are
		/// equal. A null ConnectionId on this instance throws.
		/// </summary>
		public bool Equals(ConnectionInfo other) {
			return other != null && ConnectionId.Equals(other.ConnectionId);
		}

		public override bool Equals(object obj) {
			if (obj == null)
				return false;
			var other = obj as ConnectionInfo;
			return other != null && Equals(other);
		}

		/// <summary>
		/// Hashes the same key that Equals compares, which keeps equal instances in the same hash
		/// bucket. It throws when ConnectionId is null.
		/// </summary>
		public override int GetHashCode() {
			return ConnectionId.GetHashCode();
		}

		/// <summary>
		/// Gives the name alone when there is no description, for example "COM1" or "COM1 -
		/// Sensor".
		/// </summary>
		public override string ToString() {
			var result = ConnectionName;
			if (!string.IsNullOrEmpty(DeviceDescription))
				result += " - " + DeviceDescription;
			return result;
		}
	}
}
