using System;
using System.Linq;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace DALRIZO.Realtime.RTOutSchema
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.dalrizo.no/RTOutSchema")]
	[System.Xml.Serialization.XmlRootAttribute("SystemData", Namespace="http://www.dalrizo.no/RTOutSchema", IsNullable=false)]
	[DataContract(Namespace = Device.Namespace, Name = "DataNode")]
	public class DataNode : EntityBase<DataNode>
	{
	private int statusCodeField;
	private bool statusCodeFieldSpecified;
	private double timeOffsetField;
	private bool timeOffsetFieldSpecified;
	private Parameters parametersField;
	private string idField;
	private string descrField;
	private int nodeTypeIDField;
	private bool nodeTypeIDFieldSpecified;




		[System.Xml.Serialization.XmlElementAttribute(Order=0)]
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

		[System.Xml.Serialization.XmlElementAttribute(Order=1)]
		[DataMember]
		public double TimeOffset {
			get {
				return this.timeOffsetField;
			}
			set {
				this.timeOffsetField = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		[DataMember]
		public bool TimeOffsetSpecified {
			get {
				return this.timeOffsetFieldSpecified;
			}
			set {
				this.timeOffsetFieldSpecified = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(Order=2)]
		[DataMember]
		public Parameters Parameters {
			get {
				return this.parametersField;
			}
			set {
				this.parametersField = value;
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
		public int NodeTypeID {
			get {
				return this.nodeTypeIDField;
			}
			set {
				this.nodeTypeIDField = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		[DataMember]
		public bool NodeTypeIDSpecified {
			get {
				return this.nodeTypeIDFieldSpecified;
			}
			set {
				this.nodeTypeIDFieldSpecified = value;
			}
		}

	///<summary>
	/// Finds point with given description - ignoring case if specified in the arguments.
	/// Match is either by exact or partial match.
	/// If  the point could not be found, null is returned.
	///</summary>
	public Parameter FindPointDescr(string description, bool ignoreCase, bool requireExactMatch)
	{
		if (description == null)
		{
			throw new ArgumentNullException("description", "Description cannot be null.");
		}
		return FindPoint("Descr", description, ignoreCase, requireExactMatch);
	}

	///<summary>
	/// Finds point with given id - ignoring case if specified in the arguments.
	/// Match is either by exact or partial match.
	/// If  the point could not be found, null is returned.
	///</summary>
	public Parameter FindPointID(string id, bool ignoreCase, bool requireExactMatch)
	{
		if (id == null)
		{
			throw new ArgumentNullException("id", "ID cannot be null.");
		}
		return FindPoint("ID", id, ignoreCase, requireExactMatch);
	}

		/// <summary>
		/// Format data values using prefered formatting methods 
		/// provided by API consumers.
		/// Method iterates through all data from device filling in empty
		/// Clientdata fields so that all values are formatted by callback from consumer
		/// </summary>
		/// <param name="formatValueDelegate": Delegate used by consumer for formatting values</param>
		public void FormatValues(FormatDoubleDelegate formatValueDelegate)
		{
               		if (Parameters != null)
               		{
               		        Parameters.FormatValues(formatValueDelegate);
                	}
		}

	private Parameter FindPoint(string attributeName, string queryValue, bool ignoreCase, bool requireExactMatch)
	{
		if (this.Parameters == null || this.Parameters.Point == null)
		{
			return null;
		}

		if (ignoreCase)
		{
			queryValue = queryValue.ToLowerInvariant();
		}
		foreach (Parameter p in this.Parameters.Point)
		{
			string matchValue = null;
			switch (attributeName)
			{
				case "Descr":
					matchValue = p.Descr;
					break;
				case "ID":
					matchValue = p.ID;
					break;
				default:
					break; // match value remains null
			}
			if (matchValue != null)
			{
				matchValue = ignoreCase ? matchValue.ToLowerInvariant() : matchValue;
				if (requireExactMatch && matchValue.Equals(queryValue) || !requireExactMatch && matchValue.Contains(queryValue))
				{
					return p;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Finds point parameter with given description - ignoring case if specified in the arguments.
	/// Match is either by exact or partial match.
	/// If  the point could not be found, null is returned.
	/// </summary>
	[Obsolete("This method has been deprecated. Use FindPointID or FindPointDescr instead", true)]
	public Parameter FindPointParameter(string description, bool ignoreCase, bool requireExactMatch)
	{
		return null;
	}


	}
}
