using System;
using System.Linq;
using DALRIZO.DataStudio.Data.Project.Model;

namespace DALRIZO.DataStudio.Data
{
	/// <summary>
	/// Often times we need to use the next row ID in a SQL table, but without incrementing it in the database. We then use this next ID to create constraints across tables, and we store these
	/// tables in memory until we are able to write it to the database in one go. For this purpose we use this NextId controller to find the next available ID from a SQL DB.
	/// </summary>
	public class ProjectNextIdController : NextIdControllerBase
	{
		/// <summary>
		/// Every table whose ids come from GetNextId must be registered here. A table left out gets
		/// no starting id taken from the current maximum, so its new ids could collide with rows
		/// already stored.
		/// </summary>
		protected override void PopulateDictionary(Func<string, int> getMaxId)
		{
			this.AddTable<CellParameterSession>(getMaxId);
			this.AddTable<CellParameterValue>(getMaxId);
			this.AddTable<ColumnOutput>(getMaxId);
			this.AddTable<ColumnSession>(getMaxId);
			this.AddTable<Configuration>(getMaxId);
			this.AddTable<ConfigurationNode>(getMaxId);
			this.AddTable<ConfigurationCategory>(getMaxId);
			this.AddTable<ConfigurationPropertyCategory>(getMaxId);
			this.AddTable<ConfigurationProperty>(getMaxId);
			this.AddTable<ConfigurationPropertyValue>(getMaxId);
			this.AddTable<DataRecord>(getMaxId);
			this.AddTable<DataSession>(getMaxId);
			this.AddTable<DeviceDefinition>(getMaxId);
			this.AddTable<DeviceSession>(getMaxId);
			this.AddTable<ParameterSession>(getMaxId);
			this.AddTable<ParameterValue>(getMaxId);
			this.AddTable<ProfileOutput>(getMaxId);
			this.AddTable<ProfileSession>(getMaxId);
			this.AddTable<ProjectVersion>(getMaxId);
			this.AddTable<SensorConfiguration>(getMaxId);
			this.AddTable<SensorDefinition>(getMaxId);
			this.AddTable<SensorOutput>(getMaxId);
			this.AddTable<SensorSession>(getMaxId);
			this.AddTable<StaticSystemParameter>(getMaxId);
			this.AddTable<StatusElement>(getMaxId);
			this.AddTable<TagDefinition>(getMaxId);
			this.AddTable<TagDefinitionDataRecord>(getMaxId);
			this.AddTable<TagDefinitionSensorOutput>(getMaxId);
			this.AddTable<TagDefinitionParameterValue>(getMaxId);
		}
	}
}
