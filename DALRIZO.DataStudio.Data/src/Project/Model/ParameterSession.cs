/*
 * Maps one parameter of a sensor session to a database row and fills and writes that row from an
 * imported parameter. PopulateAndPersist takes a fresh id and copies the common fields. It then
 * adds only the fields of the spectrum, time series or vector kind chosen by parameterType,
 * leaving the other kinds' fields null.
 */
using System;
using DALRIZO.DataStudio.Data.Project;
using DALRIZO.DataStudio.DataAccess.PetaPoco;
using DALRIZO.DataStudio.Utilities.Extensions;
using DALRIZO.Realtime.RTOutSchema;

namespace DALRIZO.DataStudio.Data.Project.Model
{
	/// <summary>
	/// Because of ExplicitColumns, only properties marked [Column] are mapped.
	/// </summary>
	[ExplicitColumns]
	public class ParameterSession
	{
		[Column]
		public long Id { get; set; }
		[Column]
		public long SensorSession_id { get; set; }

		[Column]
		public string ParameterId { get; set; }
		/// <summary>
		/// Not set by PopulateAndPersist; the caller assigns it before the insert, as
		/// GetParameterSession does.
		/// </summary>
		[Column]
		public long ParameterType { get; set; }
		[Column]
		public string Description { get; set; }
		[Column]
		public string DataType { get; set; }
		[Column]
		public string Format { get; set; }

		[Column]
		public string Unit { get; set; }
		[Column]
		public double? RangeMin { get; set; }
		[Column]
		public double? RangeMax { get; set; }

		[Column]
		public long? VectorDimension { get; set; }

		[Column]
		public double? TimeSeriesSamplingInterval { get; set; }
		[Column]
		public long? TimeSeriesNumberOfSamples { get; set; }

		[Column]
		public double? SpectrumFrequencyStart { get; set; }
		[Column]
		public double? SpectrumFrequencyResolution { get; set; }
		[Column]
		public string SpectrumFrequencyUnit { get; set; }
		[Column]
		public long? SpectrumSize { get; set; }

		public void PopulateAndPersist(IImporterTarget repos, Parameter parameter, EParameterType parameterType)
		{
			this.Id = repos.GetNextId<ParameterSession>();

			this.ParameterId = parameter.ID;
			this.Description = parameter.Descr;
			this.DataType = parameter.Type;
			this.Unit = parameter.Unit;
			this.Format = parameter.Format;
			this.RangeMin = parameter.RangeMin.ParseAsDoubleOrNull();
			this.RangeMax = parameter.RangeMax.ParseAsDoubleOrNull();

			// Each case casts the parameter to the subtype matching parameterType, so a mismatched
			// pair throws InvalidCastException. Any other type adds no extra fields.
			switch (parameterType)
			{
				case EParameterType.Spectrum:
					var s = (Spectrum)parameter;
					this.SpectrumFrequencyStart = s.FreqStart;
					this.SpectrumFrequencyResolution = s.FreqResolution;
					this.SpectrumFrequencyUnit = s.FreqUnit;
					this.SpectrumSize = s.Size;
					break;

				case EParameterType.TimeSeries:
					TimeSeries ts = (TimeSeries)parameter;
					this.TimeSeriesSamplingInterval = ts.SamplingInterval;
					this.TimeSeriesNumberOfSamples = ts.NumSamples;
					break;

				case EParameterType.Vector:
					var v = (Vector)parameter;
					this.VectorDimension = v.Dimension;
					break;
			}

			// The values are listed one by one instead of passing the object, so a new column
			// property is stored only if it is added to this list as well.
			repos.Insert<ParameterSession>(

				this.Id,
				this.ParameterId,
				this.ParameterType,
				this.Description,
				this.DataType,
				this.Format,
				this.Unit,
				this.RangeMin,
				this.RangeMax,
				this.SensorSession_id,
				this.VectorDimension,
				this.TimeSeriesSamplingInterval,
				this.TimeSeriesNumberOfSamples,
				this.SpectrumFrequencyStart,
				this.SpectrumFrequencyResolution,
				this.SpectrumFrequencyUnit,
				this.SpectrumSize);
		}
	}
}
