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
	public class Parameters : EntityBase<Parameters>
	{
		private List<Parameter> pointField;

		private List<TimeSeries> timeSeriesField;

		private List<Vector> vectorField;

		private List<Spectrum> spectrumField;
		
		private List<Profile> profileField;

		/// <summary>
		/// Format data values using prefered formatting methods 
		/// provided by API consumers.
		/// Method iterates through all data from device filling in empty
		/// Clientdata fields so that all values are formatted by callback from consumer
		/// </summary>
		/// <param name="formatValueDelegate": Delegate used by consumer for formatting values</param>
		public void FormatValues(FormatDoubleDelegate formatValueDelegate)
		{
		        if (Point != null)
		        {
				foreach (Parameter param in Point)
				{
        		                param.FormatValues(formatValueDelegate);
				}
			}

		        if (TimeSeries != null)
		        {
		                foreach (TimeSeries timeseries in TimeSeries)
				{
		                        timeseries.FormatValues(formatValueDelegate);
				}
			}

		        if (Vector != null)
		        {
		                foreach (Vector vector in Vector)
				{
		                        vector.FormatValues(formatValueDelegate);
				}
			}

		        if (Spectrum != null)
		        {
		                foreach (Spectrum spectrum in Spectrum)
				{
		                        spectrum.FormatValues(formatValueDelegate);
				}
			}

		        if (Profile != null)
		        {
		                foreach (Profile profile in Profile)
				{
		                        profile.FormatValues(formatValueDelegate);
				}
			}
		}


		[System.Xml.Serialization.XmlElementAttribute("Point", Order=0)]
		[DataMember]
		public List<Parameter> Point {
			get {
				return this.pointField;
			}
			set {
				this.pointField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute("TimeSeries", Order=1)]
		[DataMember]
		public List<TimeSeries> TimeSeries {
			get {
				return this.timeSeriesField;
			}
			set {
				this.timeSeriesField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute("Vector", Order=2)]
		[DataMember]
		public List<Vector> Vector {
			get {
				return this.vectorField;
			}
			set {
				this.vectorField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute("Spectrum", Order=3)]
		[DataMember]
		public List<Spectrum> Spectrum {
			get {
				return this.spectrumField;
			}
			set {
				this.spectrumField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute("Profile", Order=4)]
		[DataMember]
		public List<Profile> Profile {
			get {
				return this.profileField;
			}
			set {
				this.profileField = value;
			}
		}
	}
}
