/*
 * Carries a device's control-panel capability flags and limits as a serializable data contract,
 * plus the ids of the commands the device supports. Callers read the flags directly but get the
 * command list only through a read-only view.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using DALRIZO.Realtime.ClientInterface.Utilities;

namespace DALRIZO.Realtime.ClientInterface.DataContracts
{
	[Serializable]
	[DataContract(Name = "ControlPanelProperties", Namespace = Constants.ServiceNamespace)]
	public class ControlPanelProperties : EntityBase
	{
		[DataMember]
		public bool RecorderControlEnabled { get; set; }

		[DataMember]
		public bool RemoteConfigurationEnabled { get; set; }

		[DataMember]
		public bool AllowConfigurationWhileRunning { get; set; }

		[DataMember]
		public bool RemoteLayoutEnabled { get; set; }

		[DataMember]
		public bool DelayedStartEnabled { get; set; }

		[DataMember]
		public int MaxDelayedStart { get; set; }

		[DataMember]
		public bool StandAloneConfigSettingsEnabled { get; set; }

		[DataMember]
		public bool StandAloneSensor { get; set; }

		[DataMember]
		public int DeviceFlashTime { get; set; }

		[DataMember]
		public EDeviceFamily DeviceFamily { get; set; }

		/// <summary>
		/// Internal yet marked as a data member, so the list travels with the contract while
		/// outside code cannot replace or edit it directly.
		/// </summary>
		[DataMember]
		internal List<int> SupportedCommands { get; set; }

		public ControlPanelProperties()
		{
			SupportedCommands = new List<int>();
		}

		/// <summary>
		/// Wraps the live list rather than copying it, so later changes to SupportedCommands show
		/// through the returned view.
		/// </summary>
		public ReadOnlyCollection<int> GetSupportedCommands()
		{
			return new ReadOnlyCollection<int>(SupportedCommands);
		}
	}
}
