using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Linq;
using DALRIZO.Realtime.ClientInterface.Utilities;

namespace DALRIZO.Realtime.RTOutSchema
{
	[Serializable]
	public abstract class EntityBase<T> :
	#if !CORE_PROFILE
		IExtensibleDataObject
	#else
		object
	#endif
	{
		[NonSerialized]
		private ExtensionDataObject m_ExtensionData;
		[XmlIgnore]
		public ExtensionDataObject ExtensionData
		{
			get { return m_ExtensionData; }
			set { m_ExtensionData = value; }
		}

		public string Serialize()
		{
			return Serializer.Serialize(this, Device.Namespace);
		}

		/// <summary>
		/// Serialize data in internal binary format used by API.
		/// </summary>
		public byte[] BinarySerialize()
		{
			return Serializer.BinarySerialize(this);
		}
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dalrizo.no/RTOutSchema")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dalrizo.no/RTOutSchema", IsNullable=false)]
	[DataContract(Namespace = Device.Namespace)]
	public class Device : EntityBase<Device>
	{
		public const string Namespace = "http://www.dalrizo.no/RTOutSchema";

		public const double CurrentProtocolVersion = 6.0;
	
		private string toField;
		private Response responseField;
		private System.DateTime timeField;
		private System.DateTime timeReceivedField;
		private bool timeReceivedFieldSpecified;
		private double timeCorrectionField;
		private bool timeCorrectionFieldSpecified;
		private int statusCodeField;
		private bool statusCodeFieldSpecified;
		private List<SystemInfo> systemInformationField;
		private SiteInfo siteInfoField;
		private List<Data> dataField;
		private DALRIZO.Realtime.RTConfigSchema.Config configField;
		private List<Notification> notificationsField;
		private SensorInformation sensorInformationField;
		private DALRIZO.Realtime.RTDeviceLayoutSchema.Layout layoutField;
		private string idField;
		private string sessionIDField;
		private string descrField;
		private string serialNoField;
		private string prodNoField;
		private string prodNameField;
		private DeviceType deviceTypeField;
		private bool deviceTypeFieldSpecified;
		private double protocolVerField;
		private bool protocolVerFieldSpecified;


	[XmlIgnore]
	public bool OriginalProtocolVerSpecified{get; set;}

	[XmlIgnore]
	public double OriginalProtocolVer{get; set;}

		/// <summary>
		/// Format data values using prefered formatting methods 
		/// provided by API consumers.
		/// Method iterates through all data from device filling in empty
		/// Clientdata fields so that all values are formatted by callback from consumer
		/// </summary>
		/// <param name="formatValueDelegate": Delegate used by consumer for formatting values</param>
		public void FormatValues(FormatDoubleDelegate formatValueDelegate)
		{
		        if (Data != null)
		        {
		                foreach (Data data in Data)
				{
		                        data.FormatValues(formatValueDelegate);
                		}
        		}
		}

	///<summary>
	/// Check if SystemInformation contains parameter with given id.
	/// The structure do not include the content of given parameter only if it exists.
	/// </summary>
	public bool HasSystemInfo(ESystemParameter id)
	{
		return SystemInformation != null && SystemInformation.Any(x => x.ID == (int)id);
	}

	///<summary>
	/// Check if SystemInformation contains parameter with given id and non-empty content.
	/// </summary>
	public bool HasSystemInfoWithNonEmptyContent(ESystemParameter id)
	{
		return SystemInformation != null && SystemInformation.Any(x => x.ID == (int)id && !string.IsNullOrEmpty(x.Value));
	}

	///<summary>
	/// Get the value of the System Parameter specified by id.
	/// If SystemInformation does not contain the parameter with given id or
	/// its content is empty then defaultValue is returned.
	/// </summary>
	public string GetSystemInfoValueOrDefault(ESystemParameter id, string defaultValue)
	{
		if (this.SystemInformation == null)
		{
			return defaultValue;
		}

		var sysInfo = SystemInformation.FirstOrDefault(x => x.ID == (int) id);

		if (sysInfo == null || string.IsNullOrEmpty(sysInfo.Value))
		{
			return defaultValue;
		}

		return sysInfo.Value;
	}

	///<summary>
	/// Transforms deprecated site info values to system parameters.
	/// This is  meant for internal use only.
	/// </summary>
	/// <remarks>
	/// This is also a migration process. After the method is invoked SiteInfo values can
	/// be available as System parameters by invoking HasSystemInfo... and GetSystemInfoValueOrDefault
	/// methods.
	/// </remarks>
	public void UpgradeSiteInfoToSystemParameters()
	{
		if (this.SiteInfo == null)
		{
			return;
		}

		if (this.SystemInformation != null && this.SystemInformation.Count > 0)
		{
			return;
		}

		var systemInfoList = new List<SystemInfo>();

		if (!string.IsNullOrEmpty(this.SiteInfo.Owner))
		{
			systemInfoList.Add(new SystemInfo(ESystemParameter.Owner, "Owner", this.SiteInfo.Owner));
		}
		if (!string.IsNullOrEmpty(this.SiteInfo.Reference))
		{
			systemInfoList.Add(new SystemInfo(ESystemParameter.Reference, "Reference", this.SiteInfo.Reference));
		}
		if (!string.IsNullOrEmpty(this.SiteInfo.Location))
		{
			systemInfoList.Add(new SystemInfo(ESystemParameter.Location, "Location", this.SiteInfo.Location));
		}
		if (!string.IsNullOrEmpty(this.SiteInfo.GeoPosition))
		{
			systemInfoList.Add(new SystemInfo(ESystemParameter.GeoPosition, "Geographical Position", this.SiteInfo.GeoPosition));
		}
		if (this.SiteInfo.VerticalPositionSpecified)
		{
			systemInfoList.Add(new SystemInfo(ESystemParameter.VerticalPosition, "Vertical Position", this.SiteInfo.VerticalPosition.ToString(System.Globalization.CultureInfo.InvariantCulture)));
		}

		// SiteInfo is obsolete and have to be removed.
		this.SiteInfo = null;
		if (systemInfoList.Count > 0)
		{
			this.SystemInformation = systemInfoList;
		}
	}

	public static Device Deserialize(string xmlData)
	{
		return Serializer.Deserialize<Device>(xmlData);
	}
	
		[System.Xml.Serialization.XmlElementAttribute(Order=0)]
		[DataMember]
		public string To {
			get {
				return this.toField;
			}
			set {
				this.toField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(Order=1)]
		[DataMember]
		public Response Response {
			get {
				return this.responseField;
			}
			set {
				this.responseField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(Order=2)]
		[DataMember]
		public System.DateTime Time {
			get {
				return this.timeField;
			}
			set {
				this.timeField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(Order=3)]
		[DataMember]
		public System.DateTime TimeReceived {
			get {
				return this.timeReceivedField;
			}
			set {
				this.timeReceivedField = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		[DataMember]
		public bool TimeReceivedSpecified {
			get {
				return this.timeReceivedFieldSpecified;
			}
			set {
				this.timeReceivedFieldSpecified = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(Order=4)]
		[DataMember]
		public double TimeCorrection {
			get {
				return this.timeCorrectionField;
			}
			set {
				this.timeCorrectionField = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		[DataMember]
		public bool TimeCorrectionSpecified {
			get {
				return this.timeCorrectionFieldSpecified;
			}
			set {
				this.timeCorrectionFieldSpecified = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(Order=5)]
		[DataMember]
		public int StatusCode {
			get {
				return this.statusCodeField;
			}
			set {
				this.statusCodeField = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		[DataMember]
		public bool StatusCodeSpecified {
			get {
				return this.statusCodeFieldSpecified;
			}
			set {
				this.statusCodeFieldSpecified = value;
			}
		}
		
		[System.Xml.Serialization.XmlArrayAttribute(Order=6)]
		[System.Xml.Serialization.XmlArrayItemAttribute("SystemInfo", IsNullable=false)]
		[DataMember]
		public List<SystemInfo> SystemInformation {
			get {
				return this.systemInformationField;
			}
			set {
				this.systemInformationField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(Order=7)]
		[DataMember]
		public SiteInfo SiteInfo {
			get {
				return this.siteInfoField;
			}
			set {
				this.siteInfoField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute("Data", Order=8)]
		[DataMember]
		public List<Data> Data {
			get {
				return this.dataField;
			}
			set {
				this.dataField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.dalrizo.no/RTConfigSchema", Order=9)]
		[DataMember]
		public DALRIZO.Realtime.RTConfigSchema.Config Config {
			get {
				return this.configField;
			}
			set {
				this.configField = value;
			}
		}

		[System.Xml.Serialization.XmlArrayAttribute(Order=10)]
		[System.Xml.Serialization.XmlArrayItemAttribute("Notification", IsNullable=false)]
		[DataMember]
		public List<Notification> Notifications {
			get {
				return this.notificationsField;
			}
			set {
				this.notificationsField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(Order=11)]
		[DataMember]
		public SensorInformation SensorInformation {
			get {
				return this.sensorInformationField;
			}
			set {
				this.sensorInformationField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.dalrizo.no/RTDeviceLayoutSchema", Order=12)]
		[DataMember]
		public DALRIZO.Realtime.RTDeviceLayoutSchema.Layout Layout {
			get {
				return this.layoutField;
			}
			set {
				this.layoutField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		[DataMember]
		public string ID {
			get {
				return this.idField;
			}
			set {
				this.idField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		[DataMember]
		public string SessionID {
			get {
				return this.sessionIDField;
			}
			set {
				this.sessionIDField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		[DataMember]
		public string Descr {
			get {
				return this.descrField;
			}
			set {
				this.descrField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		[DataMember]
		public string SerialNo {
			get {
				return this.serialNoField;
			}
			set {
				this.serialNoField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		[DataMember]
		public string ProdNo {
			get {
				return this.prodNoField;
			}
			set {
				this.prodNoField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		[DataMember]
		public string ProdName {
			get {
				return this.prodNameField;
			}
			set {
				this.prodNameField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		[DataMember]
		public DeviceType DeviceType {
			get {
				return this.deviceTypeField;
			}
			set {
				this.deviceTypeField = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		[DataMember]
		public bool DeviceTypeSpecified {
			get {
				return this.deviceTypeFieldSpecified;
			}
			set {
				this.deviceTypeFieldSpecified = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		[DataMember]
		public double ProtocolVer {
			get {
				return this.protocolVerField;
			}
			set {
				this.protocolVerField = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		[DataMember]
		public bool ProtocolVerSpecified {
			get {
				return this.protocolVerFieldSpecified;
			}
			set {
				this.protocolVerFieldSpecified = value;
			}
		}
	}
}
