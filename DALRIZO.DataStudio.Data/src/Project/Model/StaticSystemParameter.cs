/*
 * Holds one static system parameter of a device session. PopulateAndPersist takes the next id,
 * copies the fields of the imported SystemInfo and inserts the object.
 */
using System;
using DALRIZO.DataStudio.Data.Project;
using DALRIZO.DataStudio.DataAccess.PetaPoco;
using DALRIZO.Realtime.RTOutSchema;

namespace DALRIZO.DataStudio.Data.Project.Model
{
	public class StaticSystemParameter
	{
		public long? Id { get; set; }
		public long SystemParameterId { get; set; }
		public string Description { get; set; }
		public string DataType { get; set; }
		public string Format { get; set; }
		public string Unit { get; set; }
		/// <summary>
		/// Range limits stay as text here, unlike ParameterSession, which parses them into nullable
		/// doubles.
		/// </summary>
		public string RangeMin { get; set; }
		public string RangeMax { get; set; }
		public string Value { get; set; }
		/// <summary>
		/// Not set by PopulateAndPersist; it must be assigned before that call.
		/// </summary>
		public long DeviceSession_id { get; set; }

		public void PopulateAndPersist(IImporterTarget repos, SystemInfo systemInfo)
		{
			this.Id = repos.GetNextId<StaticSystemParameter>();
			this.DataType = systemInfo.Type;
			this.Description = systemInfo.Descr;
			this.Format = systemInfo.Format;
			this.RangeMax = systemInfo.RangeMax;
			this.RangeMin = systemInfo.RangeMin;
			this.SystemParameterId = systemInfo.ID;
			this.Unit = systemInfo.Unit;
			this.Value = systemInfo.Value;

			repos.Insert(this);
		}
	}
}
