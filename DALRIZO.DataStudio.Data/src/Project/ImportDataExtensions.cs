/*
 * Finds or creates the database rows for imported realtime output and configuration, writing
 * through an IImporterTarget and remembering rows in an IImportSessionCache. Many getters check
 * the cache first, then query by natural keys with SingleOrDefault, and insert a new row only when
 * nothing matches; where such a lookup exists, matching rows are reused rather than duplicated.
 * InsertConfiguration walks the configuration tree one level at a time, from node to category to
 * property category to property, so each child is created after the parent id it references
 * exists. GetDataSession also loads the record numbers already stored for its session into the
 * cache.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DALRIZO.DataStudio.Data.Project.Model;
using DALRIZO.DataStudio.Utilities.Extensions;
using DALRIZO.Realtime.RTConfigSchema;
using DALRIZO.Realtime.RTOutSchema;

namespace DALRIZO.DataStudio.Data.Project
{
	public static class ImportDataExtensions
	{
		/// <summary>
		/// Always inserts a new row with the next id. No existing value is looked up, so calling
		/// this twice with the same arguments stores two rows.
		/// </summary>
		public static Model.ConfigurationPropertyValue AddConfigurationPropertyValue(this IImporterTarget repos, long configurationPropertyId, long valueIndex, string value)
		{
			var r = new Model.ConfigurationPropertyValue
			{
				Id = repos.GetNextId<Model.ConfigurationPropertyValue>(),
				ConfigurationProperty_id = configurationPropertyId,
				ValueIndex = valueIndex,
				Value = value
			};

			repos.Insert(r);

			return r;
		}

		public static void AddArrayParameterValues(this IImporterTarget repos, IImportSessionCache cache, SensorOutput sensorOutput, SensorSession sensorSession, IEnumerable<Parameter> parameters, EParameterType parameterType)
		{
			foreach (var parameter in parameters)
			{
				// Null parameters and empty values produce no rows.
				if (parameter == null ||
					string.IsNullOrEmpty(parameter.Value))
					continue;

				// Empty entries are dropped before indexing, so "1.5;;abc;2" splits into the three
				// items "1.5", "abc" and "2".
				var array = parameter.Value.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

				for (int i = 0; i < array.Length; i++)
				{
					double value;
					// Parsing uses the invariant culture, so '.' is the decimal mark on any
					// machine. An item that fails to parse is skipped but the counter still
					// advances. In the example above, 1.5 is stored at index 0, "abc" is skipped,
					// and 2 is stored at index 2.
					if (!string.IsNullOrEmpty(array[i]) && double.TryParse(array[i], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
						repos.AddParameterValue(cache, sensorOutput, sensorSession, parameter, parameterType, value, i);
				}
			}
		}

		/// <summary>
		/// The new value is linked only to its sensor output here; PopulateAndPersist fills the
		/// rest from the session, parameter and value and writes the row. AddArrayParameterValues
		/// passes the item position as arrayIndex.
		/// </summary>
		public static void AddParameterValue(this IImporterTarget repos, IImportSessionCache cache, SensorOutput sensorOutput, SensorSession sensorSession, Parameter parameter, EParameterType parameterType, double value, int? arrayIndex)
		{
			var pv = new Model.ParameterValue
			{
				SensorOutput_id = sensorOutput.Id
			};

			pv.PopulateAndPersist(repos, cache, sensorSession, parameter, parameterType, value, arrayIndex);
		}

		public static Model.ParameterSession GetParameterSession(this IImporterTarget repos, IImportSessionCache cache, Parameter parameter, SensorSession sensorSession, EParameterType parameterType)
		{
			// The key pairs the sensor session id with the parameter id, so the same parameter
			// under another sensor session gets its own ParameterSession.
			var tuple = Tuple.Create(sensorSession.Id, parameter.ID);
			if (cache.ParameterSessions.Contains(tuple))
				return cache.ParameterSessions[tuple];

			ParameterSession parameterSession = repos.SingleOrDefault<ParameterSession>("select * from ParameterSession where SensorSession_id = @0 and ParameterId = @1", new object[] { sensorSession.Id, parameter.ID });

			if (parameterSession == null)
			{
				// ParameterType is set here because PopulateAndPersist does not assign it, yet it
				// writes that column.
				parameterSession = new ParameterSession { SensorSession_id = sensorSession.Id, ParameterType = (int)parameterType };
				parameterSession.PopulateAndPersist(repos, parameter, parameterType);
			}

			// Found and newly created rows are both cached, so later values for the same pair skip
			// the database query.
			cache.ParameterSessions.Add(parameterSession);

			return parameterSession;
		}

		public static Model.DeviceDefinition GetDeviceDefinition(this IImporterTarget repos, IImportSessionCache cache, Device device)
		{
			// device definition
			Model.DeviceDefinition ds = repos.SingleOrDefault<Model.DeviceDefinition>("select * from DeviceDefinition where DeviceId = @0", new object[] { device.ID });
			// Definitions are matched by DeviceId alone and are not cached, so every call queries
			// the database.
			if (ds != null)
				return ds;

			ds = new Model.DeviceDefinition();
			ds.PopulateAndPersist(repos, device);
			return ds;
		}

		public static Model.DeviceSession GetDeviceSession(this IImporterTarget repos, IImportSessionCache cache, Device device, Config config)
		{
			// device session
			Model.DeviceSession ds = repos.SingleOrDefault<Model.DeviceSession>("select * from DeviceSession where SessionId = @0", new object[] { device.SessionID });
			// Matched by the device's session id. The cache's DeviceSession is assigned only when
			// a new row is created below.
			if (ds != null)
				return ds;

			ds = new Model.DeviceSession();
			ds.PopulateAndPersist(repos, cache, device, config);
			cache.DeviceSession = ds;
			return ds;
		}

		public static Model.DataSession GetDataSession(this IImporterTarget repos, IImportSessionCache cache, Device device, DALRIZO.Realtime.RTOutSchema.Data data, Config config)
		{
			var sessionId = data.SessionID;

			// Once a data session is cached, every later call returns it, whatever data.SessionID
			// holds.
			if (cache.DataSession != null)
				return cache.DataSession;

			Model.DataSession dataSession = repos.SingleOrDefault<Model.DataSession>("select * from DataSession where SessionId = @0", new object[] { sessionId });

			if (dataSession == null)
			{
				dataSession = new DataSession();
				dataSession.PopulateAndPersist(repos, cache, device, data, config);
			}

			// A HashSet gives fast membership checks against the stored record numbers. This load
			// runs once per cache because of the early return above, and it runs for newly created
			// sessions too.
			var existingRecords = new HashSet<long>(repos.FetchExistingRecordNumbersForDataSession(dataSession.Id));
			cache.ImportedRecordNumbers.Add(dataSession, existingRecords);

			cache.DataSession = dataSession;
			return dataSession;
		}
		public static Model.SensorDefinition GetSensorDefinition(this IImporterTarget repos, IImportSessionCache cache, DataNode sensorData)
		{
			// Matched by SensorId only, so every session of the same sensor id reuses one
			// definition row.
			Model.SensorDefinition sds = repos.SingleOrDefault<Model.SensorDefinition>("select * from SensorDefinition where SensorId = @0", new object[] { sensorData.ID });

			if (sds == null)
			{
				sds = new Model.SensorDefinition();
				sds.PopulateAndPersist(repos, sensorData);
			}

			return sds;
		}

		public static Model.CellParameterSession GetCellParameterSession(this IImporterTarget repos, IImportSessionCache cache, Parameter parameter, ColumnSession columnSession)
		{
			// The lookup matches on ParameterId and column session, so each column session gets
			// its own cell parameter session.
			var cellParameterSession = cache.CellParameterSessions.FirstOrDefault(cps => cps.ParameterId == parameter.ID && cps.ColumnSession_id == columnSession.Id);

			if (cellParameterSession != null)
				return cellParameterSession;

			// No database lookup is made: a parameter and column session pair missing from the
			// cache always gets a new row, with its id taken from GetNextId before the insert.
			cellParameterSession = new CellParameterSession
			{
				Id = repos.GetNextId<CellParameterSession>(),
				ColumnSession_id = columnSession.Id,

				ParameterId = parameter.ID,
				Description = parameter.Descr,
				DataType = parameter.Type,
				Unit = parameter.Unit,
				RangeMin = parameter.RangeMin.ParseAsDoubleOrNull(),
				RangeMax = parameter.RangeMax.ParseAsDoubleOrNull(),
			};

			repos.Insert(cellParameterSession);
			cache.CellParameterSessions.Add(cellParameterSession);

			return cellParameterSession;
		}

		public static ColumnSession GetColumnSession(this IImporterTarget repos, IImportSessionCache cache, Column column, ProfileSession profileSession)
		{
			// Always creates and inserts a new column session; nothing is looked up in the cache
			// or database. SurfaceReferred is stored as 1 only when the flag is both specified and
			// true, otherwise 0.
			var cs = new ColumnSession
			{
				Id = repos.GetNextId<ColumnSession>(),
				ProfileSession_id = profileSession.Id,
				ColumnIndex = column.Index,
				SurfaceReferred = column.SurfaceReferredSpecified && column.SurfaceReferred ? 1 : 0,
				ColumnStart = column.ColumnStart,
				CellSize = column.CellSize,
				NumberOfCells = column.NumCells,
				CellOverlap = column.CellOverlap
			};

			repos.Insert(cs);

			return cs;
		}


		/// <summary>
		/// Configurations are matched by ConfigurationId, and the found or inserted row becomes
		/// cache.Configuration either way.
		/// </summary>
		public static void InsertConfiguration(this IImporterTarget repos, IImportSessionCache cache, Config config)
		{
			// configuration
			Model.Configuration c = repos.SingleOrDefault<Model.Configuration>("select * from Configuration where ConfigurationId = @0", new object[] { config.ID });

			if (c == null)
			{
				var id = repos.GetNextId<Model.Configuration>();

				// The time keeps its ticks but is labelled UTC with no conversion: a value reading
				// 10:00 is stored as 10:00 UTC.
				c = new Model.Configuration
				{
					Id = id,
					ConfigurationId = config.ID,
					Time = new DateTime(config.Time.Ticks, DateTimeKind.Utc),
				};

				repos.Insert(c);
			}

			cache.Configuration = c;

			foreach (var nodeConfig in config.NodeConfig)
			{
				// At every level of the tree, null entries and entries without children are
				// skipped.
				if (nodeConfig == null ||
					nodeConfig.ConfigCategory == null)
					continue;

				// Nodes are keyed under this configuration's row id, so c must be found or
				// inserted before this call.
				var configurationNode = GetConfigurationNode(repos, cache, nodeConfig, c.Id);

				foreach (var configCategory in nodeConfig.ConfigCategory)
				{
					if (configCategory == null ||
						configCategory.PropertyCategory == null)
						continue;

					// Categories and property categories are looked up by id and description only,
					// so one row serves every node and configuration. Properties below are scoped
					// by all three parents.
					var configurationCategory = GetConfigurationCategory(repos, cache, configCategory);

					foreach (var propertyCategory in configCategory.PropertyCategory)
					{
						if (propertyCategory == null ||
							propertyCategory.Property == null)
							continue;

						var configurationPropertyCategory = GetConfigurationPropertyCategory(repos, cache, propertyCategory);

						foreach (var property in propertyCategory.Property)
						{
							InsertConfigurationProperty(repos, cache, propertyCategory, configurationCategory, configurationNode, configurationPropertyCategory, property);
						}
					}
				}
			}
		}


		/// <summary>
		/// A property is identified by node, category, property category and property id together.
		/// If such a row exists, it is left as it is and PopulateAndPersist is not called.
		/// </summary>
		private static void InsertConfigurationProperty(this IImporterTarget repos, IImportSessionCache cache, PropertyCategory propertyCategory, Model.ConfigurationCategory configurationCategory, Model.ConfigurationNode configNode, Model.ConfigurationPropertyCategory configPropCat, Property property)
		{
			// configuration property
			var cp = repos.SingleOrDefault<Model.ConfigurationProperty>(
				@"select * 
from ConfigurationProperty 
where 
ConfigurationNode_id = @0 and
ConfigurationCategory_id = @1 and
ConfigurationPropertyCategory_id = @2 and
PropertyId = @3",
				new object[] { configNode.Id, configurationCategory.Id, configPropCat.Id, property.ID });

			if (cp == null)
			{
				cp = new Model.ConfigurationProperty
				{
					ConfigurationCategory_id = configurationCategory.Id,
					ConfigurationNode_id = configNode.Id,
					ConfigurationPropertyCategory_id = configPropCat.Id
				};

				// MultiInstance counts only when its Specified flag is set, so an unspecified flag
				// is passed as false.
				cp.PopulateAndPersist(repos, property, propertyCategory.MultiInstanceSpecified && propertyCategory.MultiInstance);
			}
		}

		public static Model.ConfigurationNode GetConfigurationNode(this IImporterTarget repos, IImportSessionCache cache, NodeConfig nodeConfig, long configurationId)
		{
			// nodeConfig
			var key = Tuple.Create(configurationId, nodeConfig.ID);
			if (cache.ConfigurationNodes.Contains(key))
				return cache.ConfigurationNodes[key];

			Model.ConfigurationNode nc = repos.SingleOrDefault<Model.ConfigurationNode>("select * from ConfigurationNode where NodeConfigId = @0 and Configuration_id = @1", new object[] { nodeConfig.ID, configurationId });

			if (nc == null)
			{
				var id = repos.GetNextId<Model.ConfigurationNode>();

				nc = new Model.ConfigurationNode
				{
					Id = id,
					Description = nodeConfig.Descr,
					NodeConfigId = nodeConfig.ID,
					NodeTypeId = nodeConfig.NodeTypeID,
					ProdName = nodeConfig.ProdName,
					ProdNo = nodeConfig.ProdNo,
					SerialNo = nodeConfig.SerialNo,
					Configuration_id = configurationId
				};

				repos.Insert(nc);
			}

			// Found and inserted nodes are both cached, so later categories under the same node
			// reuse them without a query.
			cache.ConfigurationNodes.Add(nc);

			return nc;
		}

		public static Model.ConfigurationPropertyCategory GetConfigurationPropertyCategory(this IImporterTarget repos, IImportSessionCache cache, PropertyCategory propertyCategory)
		{
			// The cache key joins id and description with no separator: ID 5 with Descr "Gain"
			// gives "5Gain". The query below filters on the same two fields.
			Model.ConfigurationPropertyCategory cpc;

			// configuration property category
			string key = string.Format("{0}{1}", propertyCategory.ID, propertyCategory.Descr);

			// in cache?
			if (cache.ConfigurationPropertyCategories.Contains(key))
				cpc = cache.ConfigurationPropertyCategories[key];
			else
			{
				cpc = repos.SingleOrDefault<Model.ConfigurationPropertyCategory>("select * from ConfigurationPropertyCategory where PropertyCategoryId = @0 and Description = @1", new object[] { propertyCategory.ID, propertyCategory.Descr });

				if (cpc == null)
				{
					var id = repos.GetNextId<Model.ConfigurationPropertyCategory>();

					cpc = new Model.ConfigurationPropertyCategory
					{
						Id = id,
						PropertyCategoryId = propertyCategory.ID,
						Description = propertyCategory.Descr,
					};

					repos.Insert(cpc);
				}

				cache.ConfigurationPropertyCategories.Add(cpc);
			}

			return cpc;
		}

		public static Model.ConfigurationCategory GetConfigurationCategory(this IImporterTarget repos, IImportSessionCache cache, ConfigCategory configCategory)
		{
			Model.ConfigurationCategory cc;

			// Uses the same scheme as property categories: id and description concatenated form
			// the cache key, and the same pair is used in the query.
			string key = string.Format("{0}{1}", configCategory.ID, configCategory.Descr);

			// in cache?
			if (cache.ConfigurationCategories.Contains(key))
				cc = cache.ConfigurationCategories[key];
			else
			{
				// The database lookup uses CategoryId and description, matching the cache key, so
				// categories that differ only by description get separate rows.
				cc = repos.SingleOrDefault<Model.ConfigurationCategory>("select * from ConfigurationCategory where CategoryId = @0 and Description = @1", new object[] { configCategory.ID, configCategory.Descr });

				if (cc == null)
				{
					var id = repos.GetNextId<Model.ConfigurationCategory>();

					cc = new Model.ConfigurationCategory
					{
						Id = id,
						CategoryId = configCategory.ID,
						Description = configCategory.Descr,
					};

					repos.Insert(cc);
				}

				cache.ConfigurationCategories.Add(cc);
			}

			return cc;
		}

		public static Model.ProfileSession GetProfileSession(this IImporterTarget repos, IImportSessionCache cache, Profile profile, SensorSession sensorSession)
		{
			// profile session
			Model.ProfileSession ps = null;

			// Profile sessions are looked up only in the cache, never in the database. Each new
			// cache therefore inserts a fresh row the first time it sees a sensor session and
			// profile pair.
			var key = Tuple.Create(sensorSession.Id, profile.ID);

			if (cache.ProfileSessions.Contains(key))
				return cache.ProfileSessions[key];

			ps = new ProfileSession
			{
				ParameterId = profile.ID,
				Description = profile.Descr,
				SensorSession_id = sensorSession.Id,
			};

			// needed for the foreign key
			ps.Id = repos.GetNextId<ProfileSession>();

			repos.Insert(ps);
			cache.ProfileSessions.Add(ps);

			return ps;
		}

		public static Model.SensorSession GetSensorSession(this IImporterTarget repos, IImportSessionCache cache, DataNode dataNode, Model.DataSession dataSession, Config config)
		{
			// do we have a sensor session?
			var match = cache.SensorSessionsWithSensorId.FirstOrDefault(t => t.Item2 == dataNode.ID);
			if (match != null)
				return match.Item1;

			// The join reaches SensorId through SensorDefinition, because SensorSession stores
			// only the definition's row id.
			SensorSession sensorSession =
				repos.SingleOrDefault<Model.SensorSession>(
					@"SELECT SensorSession.*
FROM DataSession
INNER JOIN SensorSession ON DataSession.Id = SensorSession.DataSession_id
INNER JOIN SensorDefinition ON SensorDefinition.Id = SensorSession.SensorDefinition_id
WHERE SensorDefinition.SensorId = @0 AND DataSession.Id = @1",
												 new object[] { dataNode.ID, dataSession.Id });

			if (sensorSession == null)
			{
				// DataSession_id is set before PopulateAndPersist, which fills and writes the
				// remaining fields.
				sensorSession = new SensorSession { DataSession_id = dataSession.Id };
				sensorSession.PopulateAndPersist(repos, cache, dataNode, config);
			}

			// Found and created sessions are both cached, so later data for this sensor skips the
			// query.
			cache.SensorSessionsWithSensorId.Add(Tuple.Create(sensorSession, dataNode.ID));

			return sensorSession;
		}
	}
}
