using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using DALRIZO.Realtime.ClientInterface.DataContracts;
using System;
using System.Runtime.Serialization;

namespace DALRIZO.Realtime.RTOutSchema {
	/// <remarks/>
	[Serializable]
	[GeneratedCode("System.Xml", "4.0.30319.233")]
	[DesignerCategory("code")]
	[XmlType(AnonymousType = true, Namespace = Schema.NamespaceRTOutSchema)]
	[XmlRoot(Namespace = Schema.NamespaceRTOutSchema, IsNullable = false)]
	[DataContract(Name="Vector", Namespace = Schema.NamespaceRTOutSchema)]
	public class Vector : Parameter {
		private int dimensionField;
		private bool dimensionFieldSpecified;

		/// <remarks/>
		[XmlAttribute]
		[DataMember(IsRequired= false)]
		public int Dimension {
			get {
				return this.dimensionField;
			}
			set {
				this.dimensionField = value;
			}
		}

		/// <remarks/>
		[XmlIgnore]
		[DataMember(IsRequired = false)]
		public bool DimensionSpecified {
			get {
				return this.dimensionFieldSpecified;
			}
			set {
				this.dimensionFieldSpecified = value;
			}
		}
	}

	/// <remarks/>
	[Serializable]
	[GeneratedCode("System.Xml", "4.0.30319.233")]
	[DesignerCategory("code")]
	[XmlType(AnonymousType = true, Namespace = Schema.NamespaceRTOutSchema)]
	[XmlRoot(Namespace = Schema.NamespaceRTOutSchema, IsNullable = false)]
	[DataContract(Name = "TimeSeries", Namespace = Schema.NamespaceRTOutSchema)]
	public class TimeSeries : Parameter {
		private double samplingIntervalField;
		private bool samplingIntervalFieldSpecified;
		private int numSamplesField;
		private bool numSamplesFieldSpecified;
		/// <remarks/>
		[XmlAttribute]
		[DataMember(IsRequired = false)]
		public double SamplingInterval {
			get {
				return this.samplingIntervalField;
			}
			set {
				this.samplingIntervalField = value;
			}
		}

		/// <remarks/>
		[XmlIgnore]
		[DataMember(IsRequired = false)]
		public bool SamplingIntervalSpecified {
			get {
				return this.samplingIntervalFieldSpecified;
			}
			set {
				this.samplingIntervalFieldSpecified = value;
			}
		}

		/// <remarks/>
		[XmlAttribute]
		[DataMember(IsRequired = false)]
		public int NumSamples {
			get {
				return this.numSamplesField;
			}
			set {
				this.numSamplesField = value;
			}
		}

		/// <remarks/>
		[XmlIgnore]
		[DataMember(IsRequired = false)]
		public bool NumSamplesSpecified {
			get {
				return this.numSamplesFieldSpecified;
			}
			set {
				this.numSamplesFieldSpecified = value;
			}
		}
	}

	/// <remarks/>
	[Serializable]
	[GeneratedCode("System.Xml", "4.0.30319.233")]
	[DesignerCategory("code")]
	[XmlType(AnonymousType = true, Namespace = Schema.NamespaceRTOutSchema)]
	[XmlRoot(Namespace = Schema.NamespaceRTOutSchema, IsNullable = false)]
	[DataContract(Name = "Spectrum", Namespace = Schema.NamespaceRTOutSchema)]
	public class Spectrum : Parameter {
		private double freqStartField;
		private bool freqStartFieldSpecified;
		private double freqResolutionField;
		private bool freqResolutionFieldSpecified;
		private string freqUnitField;
		private int sizeField;
		private bool sizeFieldSpecified;

		/// <remarks/>
		[XmlAttribute]
		[DataMember(IsRequired = false)]
		public double FreqStart {
			get {
				return this.freqStartField;
			}
			set {
				this.freqStartField = value;
			}
		}

		/// <remarks/>
		[XmlIgnore]
		[DataMember(IsRequired = false)]
		public bool FreqStartSpecified {
			get {
				return this.freqStartFieldSpecified;
			}
			set {
				this.freqStartFieldSpecified = value;
			}
		}

		/// <remarks/>
		[XmlAttribute]
		[DataMember(IsRequired = false)]
		public double FreqResolution {
			get {
				return this.freqResolutionField;
			}
			set {
				this.freqResolutionField = value;
			}
		}

		/// <remarks/>
		[XmlIgnore]
		[DataMember(IsRequired = false)]
		public bool FreqResolutionSpecified {
			get {
				return this.freqResolutionFieldSpecified;
			}
			set {
				this.freqResolutionFieldSpecified = value;
			}
		}

		/// <remarks/>
		[XmlAttribute]
		[DataMember(IsRequired = false)]
		public string FreqUnit {
			get {
				return this.freqUnitField;
			}
			set {
				this.freqUnitField = value;
			}
		}

		/// <remarks/>
		[XmlAttribute]
		[DataMember(IsRequired = false)]
		public int Size {
			get {
				return this.sizeField;
			}
			set {
				this.sizeField = value;
			}
		}

		/// <remarks/>
		[XmlIgnore]
		[DataMember(IsRequired = false)]
		public bool SizeSpecified {
			get {
				return this.sizeFieldSpecified;
			}
			set {
				this.sizeFieldSpecified = value;
			}
		}
	}

	/// <remarks/>
	[Serializable]
	[GeneratedCode("System.Xml", "4.0.30319.233")]
	[DesignerCategory("code")]
	[XmlType(AnonymousType = true, Namespace = Schema.NamespaceRTOutSchema)]
	[XmlRoot(Namespace = Schema.NamespaceRTOutSchema, IsNullable = false)]
	[DataContract(Name = "CellAttributes", Namespace = Schema.NamespaceRTOutSchema)]
	public class CellAttributes : EntityBase<CellAttributes> {
		private List<Parameter> pointField;
		private List<TimeSeries> timeSeriesField;
		private List<Vector> vectorField;
		private List<Spectrum> spectrumField;

		/// <remarks/>
		[XmlElement("Point", Order = 0)]
		[DataMember]
		public List<Parameter> Point {
			get {
				return this.pointField;
			}
			set {
				this.pointField = value;
			}
		}

		/// <remarks/>
		[XmlElement("TimeSeries", Order = 1)]
		[DataMember]
		public List<TimeSeries> TimeSeries {
			get {
				return this.timeSeriesField;
			}
			set {
				this.timeSeriesField = value;
			}
		}

		/// <remarks/>
		[XmlElement("Vector", Order = 2)]
		[DataMember]
		public List<Vector> Vector {
			get {
				return this.vectorField;
			}
			set {
				this.vectorField = value;
			}
		}

		/// <remarks/>
		[XmlElement("Spectrum", Order = 3)]
		[DataMember]
		public List<Spectrum> Spectrum {
			get {
				return this.spectrumField;
			}
			set {
				this.spectrumField = value;
			}
		}
	}	

	/// <remarks/>
	[Serializable]
	[GeneratedCode("System.Xml", "4.0.30319.233")]
	[DesignerCategory("code")]
	[XmlType(AnonymousType = true, Namespace = Schema.NamespaceRTOutSchema)]
	[XmlRoot(Namespace = Schema.NamespaceRTOutSchema, IsNullable = false)]
	[DataContract(Name = "SensorData", Namespace = Schema.NamespaceRTOutSchema)]
	public class SensorData : DataNode {
		private string serialNoField;
		private string prodNoField;
		private string prodNameField;
		private string adrField;
		private double protocolVerField;
		private bool protocolVerFieldSpecified;
		private string verticalPositionField;
		private string geoPositionField;
		private bool isVirtualField;
		private bool isVirtualFieldSpecified;

		/// <remarks/>
		[XmlAttribute]
		[DataMember(IsRequired = false)]
		public string SerialNo {
			get {
				return this.serialNoField;
			}
			set {
				this.serialNoField = value;
			}
		}

		/// <remarks/>
		[XmlAttribute]
		[DataMember(IsRequired = false)]
		public string ProdNo {
			get {
				return this.prodNoField;
			}
			set {
				this.prodNoField = value;
			}
		}

		/// <remarks/>
		[XmlAttribute]
		[DataMember(IsRequired = false)]
		public string ProdName {
			get {
				return this.prodNameField;
			}
			set {
				this.prodNameField = value;
			}
		}

		/// <remarks/>
		[XmlAttribute]
		[DataMember(IsRequired = false)]
		public string Adr {
			get {
				return this.adrField;
			}
			set {
				this.adrField = value;
			}
		}

		/// <remarks/>
		[XmlAttribute]
		[DataMember(IsRequired = false)]
		public double ProtocolVer {
			get {
				return this.protocolVerField;
			}
			set {
				this.protocolVerField = value;
			}
		}

		/// <remarks/>
		[XmlIgnore]
		[DataMember(IsRequired = false)]
		public bool ProtocolVerSpecified {
			get {
				return this.protocolVerFieldSpecified;
			}
			set {
				this.protocolVerFieldSpecified = value;
			}
		}

		/// <remarks/>
		[XmlAttribute]
		[DataMember(IsRequired = false)]
		public string VerticalPosition {
			get {
				return this.verticalPositionField;
			}
			set {
				this.verticalPositionField = value;
			}
		}

		/// <remarks/>
		[XmlAttribute]
		[DataMember(IsRequired = false)]
		public string GeoPosition {
			get {
				return this.geoPositionField;
			}
			set {
				this.geoPositionField = value;
			}
		}

		/// <remarks/>
		[XmlAttribute]
		[DataMember(IsRequired = false)]
		public bool IsVirtual {
			get {
				return this.isVirtualField;
			}
			set {
				this.isVirtualField = value;
			}
		}

		/// <remarks/>
		[XmlIgnore]
		[DataMember(IsRequired = false)]
		public bool IsVirtualSpecified {
			get {
				return this.isVirtualFieldSpecified;
			}
			set {
				this.isVirtualFieldSpecified = value;
			}
		}
	}

	/// <remarks/>
	[Serializable]
	[GeneratedCode("System.Xml", "4.0.30319.233")]
	[DesignerCategory("code")]
	[XmlType(AnonymousType = true, Namespace = Schema.NamespaceRTOutSchema)]
	[XmlRoot(Namespace = Schema.NamespaceRTOutSchema, IsNullable = false)]
	[DataContract(Name = "Response", Namespace = Schema.NamespaceRTOutSchema)]
	public class Response : EntityBase<Response> {
		private List<ResponseReturn> returnField;
		private string idField;

		/// <remarks/>
		[XmlElement("Return", Order = 0)]
		[DataMember]
		public List<ResponseReturn> Return {
			get {
				return this.returnField;
			}
			set {
				this.returnField = value;
			}
		}

		/// <remarks/>
		[XmlAttribute]
		[DataMember]
		public string ID {
			get {
				return this.idField;
			}
			set {
				this.idField = value;
			}
		}
	}

	/// <remarks/>
	[Serializable]
	[GeneratedCode("System.Xml", "4.0.30319.233")]
	[DesignerCategory("code")]
	[XmlType(AnonymousType = true, Namespace = Schema.NamespaceRTOutSchema)]
	[DataContract(Name = "ResponseReturn", Namespace = Schema.NamespaceRTOutSchema)]
	public class ResponseReturn : EntityBase<ResponseReturn> {
		private bool successField;
		private string infoField;
		private List<ReturnValue> returnValuesField;
		private int idField;

		/// <remarks/>
		[XmlElement(Order = 0)]
		[DataMember]
		public bool Success {
			get {
				return this.successField;
			}
			set {
				this.successField = value;
			}
		}

		/// <remarks/>
		[XmlElement(Order = 1)]
		[DataMember]
		public string Info {
			get {
				return this.infoField;
			}
			set {
				this.infoField = value;
			}
		}

		/// <remarks/>
		[XmlArray(Order = 2)]
		[XmlArrayItem("ReturnValue", IsNullable = false)]
		[DataMember]
		public List<ReturnValue> ReturnValues {
			get {
				return this.returnValuesField;
			}
			set {
				this.returnValuesField = value;
			}
		}

		/// <remarks/>
		[XmlAttribute]
		[DataMember]
		public int ID {
			get {
				return this.idField;
			}
			set {
				this.idField = value;
			}
		}
	}

	/// <remarks/>
	[Serializable]
	[GeneratedCode("System.Xml", "4.0.30319.233")]
	[DesignerCategory("code")]
	[XmlType(AnonymousType = true, Namespace = Schema.NamespaceRTOutSchema)]
	[XmlRoot(Namespace = Schema.NamespaceRTOutSchema, IsNullable = false)]
	[DataContract(Name = "SiteInfo", Namespace = Schema.NamespaceRTOutSchema)]
	public class SiteInfo : EntityBase<SiteInfo> {
		private string locationField;
		private string geoPositionField;
		private double verticalPositionField;
		private bool verticalPositionFieldSpecified;
		private string ownerField;
		private string referenceField;

		/// <remarks/>
		[XmlElement(Order = 0)]
		[DataMember]
		public string Location {
			get {
				return this.locationField;
			}
			set {
				this.locationField = value;
			}
		}

		/// <remarks/>
		[XmlElement(Order = 1)]
		[DataMember]
		public string GeoPosition {
			get {
				return this.geoPositionField;
			}
			set {
				this.geoPositionField = value;
			}
		}

		/// <remarks/>
		[XmlElement(Order = 2)]
		[DataMember]
		public double VerticalPosition {
			get {
				return this.verticalPositionField;
			}
			set {
				this.verticalPositionField = value;
			}
		}

		/// <remarks/>
		[XmlIgnore]
		[DataMember]
		public bool VerticalPositionSpecified {
			get {
				return this.verticalPositionFieldSpecified;
			}
			set {
				this.verticalPositionFieldSpecified = value;
			}
		}

		/// <remarks/>
		[XmlElement(Order = 3)]
		[DataMember]
		public string Owner {
			get {
				return this.ownerField;
			}
			set {
				this.ownerField = value;
			}
		}

		/// <remarks/>
		[XmlElement(Order = 4)]
		[DataMember]
		public string Reference {
			get {
				return this.referenceField;
			}
			set {
				this.referenceField = value;
			}
		}
	}
}
