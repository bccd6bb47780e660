using System;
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
	public class Profile : EntityBase<Profile>
	{
	private int statusCodeField;
	private bool statusCodeFieldSpecified;
	private List<Column> columnField;
	private string idField;
	private string descrField;

		/// <summary>
		/// Format data values using prefered formatting methods 
		/// provided by API consumers.
		/// Method iterates through all data from device filling in empty
		/// Clientdata fields so that all values are formatted by callback from consumer
		/// </summary>
		/// <param name="formatValueDelegate": Delegate used by consumer for formatting values</param>
		public void FormatValues(FormatDoubleDelegate formatValueDelegate)
		{
               		if (columnField != null)
               		{
                   	        foreach (Column column in columnField)
			        {
               		                column.FormatValues(formatValueDelegate);
				}
               		}
		}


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

		[System.Xml.Serialization.XmlElementAttribute("Column", Order=1)]
		[DataMember]
		public List<Column> Column {
			get {
				return this.columnField;
			}
			set {
				this.columnField = value;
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
	}
}
