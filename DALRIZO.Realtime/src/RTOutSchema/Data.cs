using System;
using System.Linq;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DALRIZO.Realtime.RTOutSchema
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dalrizo.no/RTOutSchema")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dalrizo.no/RTOutSchema", IsNullable=false)]
	[DataContract(Namespace = Device.Namespace)]
	public class Data : EntityBase<Data>{
	
		private System.DateTime timeField;

		private int recordNumberField;

		private List<SensorData> sensorDataField;

		private List<DataNode> systemDataField;

		private double specifiedIntervalField;

		private bool specifiedIntervalFieldSpecified;

		private double actualIntervalField;

		private bool actualIntervalFieldSpecified;

		private string sessionIDField;

		private int groupIDField;

		private bool groupIDFieldSpecified;

		private string groupDescrField;

	///<summary>
	/// Finds data node by id and if specified - ignoring character case.
	/// The search method is either by exact or partial match.
	/// Either a sensordata or a systemdata instance is returned from this method,
	/// if no match is found, null is returned.
	///</summary>
	public DataNode FindNodeByID(string id, bool ignoreCase, bool requireExactMatch)
	{
		if (id == null)
		{
			throw new ArgumentNullException("id", "ID cannot be null.");
		}
		return FindSensor("ID", id, ignoreCase, requireExactMatch)
			?? (DataNode)FindSystemData("ID", id, ignoreCase, requireExactMatch);
	}

	///<summary>
	/// Finds data node by description and if specified - ignoring character case.
	/// The search method is either by exact or partial match.
	/// Either a sensordata or a systemdata instance is returned from this method,
	/// if no match is found, null is returned.
	///</summary>
	public DataNode FindNodeByDescription(string description, bool ignoreCase, bool requireExactMatch)
	{
		if (description == null)
		{
			throw new ArgumentNullException("description", "Description cannot be null.");
		}
		return FindSensor("Descr", description, ignoreCase, requireExactMatch)
			?? (DataNode)FindSystemData("Descr", description, ignoreCase, requireExactMatch);
	}

	///<summary>
	/// Finds sensordata by id and if specified - ignoring character case.
	/// The search method is either by exact or partial match, 
	/// if no match is found, null is returned.
	///</summary>
	public SensorData FindSensorByID(string id ,bool ignoreCase, bool requireExactMatch)
	{
        return FindNodeByID(id, ignoreCase, requireExactMatch) as SensorData;
	}

	///<summary>
	/// Finds sensordata by description and if specified - ignoring character case.
	/// The search method is either by exact or partial match, 
	/// if no match is found, null is returned.
	///</summary>
	public SensorData FindSensorByDescr(string description ,bool ignoreCase, bool requireExactMatch)
	{
        return FindNodeByDescription(description, ignoreCase, requireExactMatch) as SensorData;
	}
	
	///<summary>
	/// Finds sensordata by product name and if specified - ignoring character case.
	/// The search method is either by exact or partial match, 
	/// if no match is found, null is returned.
	///</summary>
	public SensorData FindSensorByProductName(string productName ,bool ignoreCase, bool requireExactMatch)
	{
		if (productName == null)
		{
			throw new ArgumentNullException("productName", "Product name cannot be null.");
		}
		return (SensorData)FindSensor("ProdName", productName, ignoreCase, requireExactMatch);
	}
	
	///<summary>
	/// Finds sensordata by product number and if specified - ignoring character case.
	/// The search method is either by exact or partial match, 
	/// if no match is found, null is returned.
	///</summary>
	public SensorData FindSensorByProductNumber(string productNumber ,bool ignoreCase, bool requireExactMatch)
	{
		if (productNumber == null)
		{
			throw new ArgumentNullException("productNumber", "Product number cannot be null.");
		}
		return (SensorData)FindSensor("ProdNo", productNumber, ignoreCase, requireExactMatch);
	}

		/// <summary>
		/// Format data values using prefered formatting methods 
		/// provided by API consumers.
		/// Method iterates through all data from device filling in empty
		/// ClientData fields so that all values are formatted by callback from consumer
		/// </summary>
		/// <param name="formatValueDelegate": Delegate used by consumer for formatting values</param>
		public void FormatValues(FormatDoubleDelegate formatValueDelegate)
		{
                if (SensorData != null)
                {
                        foreach (SensorData container in SensorData)
			{
                                container.FormatValues(formatValueDelegate);
                        }
                }
		}

	private SensorData FindSensor(string attributeName, string queryValue, bool ignoreCase, bool requireExactMatch)
	{
		if (SensorData == null)
		{
			return null;
		}

		if (ignoreCase)
		{
			queryValue = queryValue.ToLowerInvariant();
		}
		foreach (SensorData c in SensorData)
		{
			string matchValue = null;
			switch (attributeName)
			{
				case "Descr":
					matchValue = c.Descr;
					break;
				case "ID":
					matchValue = c.ID;
					break;
				case "ProdName":
					matchValue = c.ProdName;
					break;
				case "ProdNo":
					matchValue = c.ProdNo;
					break;
				default:
					break; // match value remains null
			}
			if (matchValue != null)
			{
				matchValue = ignoreCase ? matchValue.ToLowerInvariant() : matchValue;
				if (requireExactMatch && matchValue.Equals(queryValue) || !requireExactMatch && matchValue.Contains(queryValue))
				{
					return c;
				}
			}
		}
		return null;
	}

	private DataNode FindSystemData(string attributeName, string queryValue, bool ignoreCase, bool requireExactMatch)
	{
		if (this.SystemData == null)
		{
			return null;
		}

		if (ignoreCase)
		{
			queryValue = queryValue.ToLowerInvariant();
		}
		foreach (DataNode s in this.SystemData)
		{
			string matchValue = null;
			switch (attributeName)
			{
				case "Descr":
					matchValue = s.Descr;
					break;
				case "ID":
					matchValue = s.ID;
					break;
				default:
					break; // match value remains null
			}
			if (matchValue != null)
			{
				matchValue = ignoreCase ? matchValue.ToLowerInvariant() : matchValue;
				if (requireExactMatch && matchValue.Equals(queryValue) || !requireExactMatch && matchValue.Contains(queryValue))
				{
					return s;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Returns SensorData element specified by ID. Returns null if match could not be found
	/// </summary>
	[Obsolete("This method has been deprecated. Use FindSensorID(string id, bool ignoreCase, bool requireExactMatch) instead", true)]
	public SensorData FindSensorID(string sensorID)
	{
		return null;
	}

	/// <summary>
	/// Returns SensorData element specified by Description. Returns null if match could not be found
	/// </summary>
	[Obsolete("This method has been deprecated. Use FindSensorDescr(string description, bool ignoreCase, bool requireExactMatch) instead", true)]
	public SensorData FindSensorDescr(string description)
	{
		return null;
	}
	
		[System.Xml.Serialization.XmlElementAttribute(Order=0)]
		[DataMember]
		public System.DateTime Time {
			get {
				return this.timeField;
			}
			set {
				this.timeField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(Order=1)]
		[DataMember]
		public int RecordNumber {
			get {
				return this.recordNumberField;
			}
			set {
				this.recordNumberField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute("SensorData", Order=2)]
		[DataMember]
		public List<SensorData> SensorData {
			get {
				return this.sensorDataField;
			}
			set {
				this.sensorDataField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute("SystemData", Order=3)]
		[DataMember]
		public List<DataNode> SystemData {
			get {
				return this.systemDataField;
			}
			set {
				this.systemDataField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(Order=4)]
		[DataMember]
		public double SpecifiedInterval {
			get {
				return this.specifiedIntervalField;
			}
			set {
				this.specifiedIntervalField = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		[DataMember]
		public bool SpecifiedIntervalSpecified {
			get {
				return this.specifiedIntervalFieldSpecified;
			}
			set {
				this.specifiedIntervalFieldSpecified = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(Order=5)]
		[DataMember]
		public double ActualInterval {
			get {
				return this.actualIntervalField;
			}
			set {
				this.actualIntervalField = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		[DataMember]
		public bool ActualIntervalSpecified {
			get {
				return this.actualIntervalFieldSpecified;
			}
			set {
				this.actualIntervalFieldSpecified = value;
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
		public int GroupID {
			get {
				return this.groupIDField;
			}
			set {
				this.groupIDField = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		[DataMember]
		public bool GroupIDSpecified {
			get {
				return this.groupIDFieldSpecified;
			}
			set {
				this.groupIDFieldSpecified = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		[DataMember]
		public string GroupDescr {
			get {
				return this.groupDescrField;
			}
			set {
				this.groupDescrField = value;
			}
		}
	}
}
