/*
 * Holds the SQL text used by the project data layer as constants and builds the tag-delete and
 * id-lookup queries from shared pieces. Each inner id query ends in "= " and gets
 * SelectIdsWhereClause appended, which supplies the session id placeholder and an inclusive
 * RecordNumber range. For the delete queries, that inner select goes into an IN list of a DELETE
 * whose @0 is the tag definition id, so the inner placeholders are numbered from @1. The plain id
 * queries stand alone and number theirs from @0. The remaining strings are ready-made selects with
 * positional @ parameters.
 */
namespace DALRIZO.DataStudio.Data.Project.Query
{
    public static class ProjectQueries
    {
        #region Delete Tags by  Query Sql

        #region Common use ones

        private const string SelectIdsWhereClause = " @{0} AND ( dr.RecordNumber BETWEEN @{1} AND @{2} )";

        #endregion
        /// <summary>
        /// Ends with "= " on purpose; it is only valid SQL once SelectIdsWhereClause is appended.
        /// </summary>
        private const string SelectDataRecordIdsByDataSessionAndRecordNumberQuery =
@"
SELECT dr.Id
FROM DataRecord AS dr
WHERE dr.DataSession_id = ";

        /// <summary>
        /// Reaches data records through their sensor outputs, so a record is found only if it has
        /// an output for the given sensor session.
        /// </summary>
        private const string SelectDataRecordIdsBySensorSessionAndRecordNumberQuery =
@"
SELECT dr.Id 
FROM DataRecord AS dr
INNER JOIN SensorOutput AS so ON so.DataRecord_id = dr.Id
WHERE so.SensorSession_id = ";

        /// <summary>
        /// Goes one level further through ParameterValue, so only records holding a value of the
        /// given parameter session match.
        /// </summary>
        private const string SelectDataRecordIdsByParameterSessionAndRecordNumberQuery =
@"
SELECT dr.Id
FROM DataRecord AS dr
INNER JOIN SensorOutput AS so ON so.DataRecord_id = dr.Id
INNER JOIN ParameterValue AS pv ON pv.SensorOutput_id = so.Id
WHERE pv.ParameterSession_id = ";

        /// <summary>
        /// The three SensorOutput id queries differ only in which session the WHERE clause filters
        /// on: data, sensor or parameter.
        /// </summary>
        private const string SelectSensorOutputIdsByDataSessionAndRecordNumberQuery =
@"
SELECT so.Id
FROM DataRecord AS dr
INNER JOIN SensorOutput AS so ON so.DataRecord_id = dr.Id
WHERE dr.DataSession_id = ";

        private const string SelectSensorOutputIdsBySensorSessionAndRecordNumberQuery =
@"
SELECT so.Id
FROM DataRecord AS dr
INNER JOIN SensorOutput AS so ON so.DataRecord_id = dr.Id
WHERE so.SensorSession_id = ";

        private const string SelectSensorOutputIdsByParameterSessionAndRecordNumberQuery =
@"
SELECT so.Id
FROM DataRecord AS dr
INNER JOIN SensorOutput AS so ON so.DataRecord_id = dr.Id
INNER JOIN ParameterValue AS pv ON pv.SensorOutput_id = so.Id
WHERE pv.ParameterSession_id = ";

        /// <summary>
        /// The ParameterValue id queries follow the same pattern, joining through SensorOutput to
        /// reach the record number in DataRecord.
        /// </summary>
        private const string SelectParameterValueIdsByDataSessionAndRecordNumberQuery =
@"
SELECT pv.Id
FROM DataRecord AS dr
INNER JOIN ParameterValue AS pv
INNER JOIN SensorOutput AS so ON pv.SensorOutput_id = so.Id AND so.DataRecord_id = dr.Id
WHERE dr.DataSession_id = ";

        private const string SelectParameterValueIdsBySensorSessionAndRecordNumberQuery =
@"
SELECT pv.Id
FROM DataRecord AS dr
INNER JOIN ParameterValue AS pv
INNER JOIN SensorOutput AS so ON pv.SensorOutput_id = so.Id AND so.DataRecord_id = dr.Id
WHERE so.SensorSession_id = ";

        private const string SelectParameterValueIdsByParameterSessionAndRecordNumberQuery =
@"
SELECT pv.Id
FROM DataRecord AS dr
INNER JOIN ParameterValue AS pv
INNER JOIN SensorOutput AS so ON pv.SensorOutput_id = so.Id AND so.DataRecord_id = dr.Id
WHERE pv.ParameterSession_id = ";

        private const string OuterDeleteTagBindingSql =
            @"DELETE FROM {0} WHERE TagDefinition_id = @0 AND {1} in ({2})";

        public static string GetDeleteDataRecordTagsByDataSessionQuery()
        {
            return GetDeleteTagBindingQuery("TagDefinitionDataRecord", "DataRecord_id", 
                 SelectDataRecordIdsByDataSessionAndRecordNumberQuery
                 + string.Format(ProjectQueries.SelectIdsWhereClause, 1, 2, 3));
        }

        public static string GetDeleteDataRecordTagsBySensorSessionQuery()
        {
            return GetDeleteTagBindingQuery("TagDefinitionDataRecord", "DataRecord_id",
                 SelectDataRecordIdsBySensorSessionAndRecordNumberQuery
                 + string.Format(ProjectQueries.SelectIdsWhereClause, 1, 2, 3));
        }

        public static string GetDeleteDataRecordTagsByParameterSessionQuery()
        {
            return GetDeleteTagBindingQuery("TagDefinitionDataRecord", "DataRecord_id",
                 SelectDataRecordIdsByParameterSessionAndRecordNumberQuery
                 + string.Format(ProjectQueries.SelectIdsWhereClause, 1, 2, 3));
        }

        /// <summary>
        /// Removes tag links from sensor outputs instead of data records; the parameter order is
        /// the same as for the data record variants.
        /// </summary>
        public static string GetDeleteSensorTagsByDataSessionQuery()
        {
            return GetDeleteTagBindingQuery("TagDefinitionSensorOutput", "SensorOutput_id",
                SelectSensorOutputIdsByDataSessionAndRecordNumberQuery
                + string.Format(ProjectQueries.SelectIdsWhereClause, 1, 2, 3));
        }

        public static string GetDeleteSensorTagsBySensorSessionQuery()
        {
            return GetDeleteTagBindingQuery("TagDefinitionSensorOutput", "SensorOutput_id",
                SelectSensorOutputIdsBySensorSessionAndRecordNumberQuery
                + string.Format(ProjectQueries.SelectIdsWhereClause, 1, 2, 3));
        }

        public static string GetDeleteSensorTagsByParameterSessionQuery()
        {
            return GetDeleteTagBindingQuery("TagDefinitionSensorOutput", "SensorOutput_id",
                SelectSensorOutputIdsByParameterSessionAndRecordNumberQuery
                + string.Format(ProjectQueries.SelectIdsWhereClause, 1, 2, 3));
        }

        /// <summary>
        /// Removes tag links from parameter values; callers again pass tag id, session id and the
        /// two record number bounds.
        /// </summary>
        public static string GetDeleteParameterTagsByDataSessionQuery()
        {
            return GetDeleteTagBindingQuery("TagDefinitionParameterValue", "ParameterValue_id",
                SelectParameterValueIdsByDataSessionAndRecordNumberQuery
                + string.Format(ProjectQueries.SelectIdsWhereClause, 1, 2, 3));
        }

        public static string GetDeleteParameterTagsBySensorSessionQuery()
        {
            return GetDeleteTagBindingQuery("TagDefinitionParameterValue", "ParameterValue_id",
                SelectParameterValueIdsBySensorSessionAndRecordNumberQuery
                + string.Format(ProjectQueries.SelectIdsWhereClause, 1, 2, 3));
        }

        public static string GetDeleteParameterTagsByParameterSessionQuery()
        {
            return GetDeleteTagBindingQuery("TagDefinitionParameterValue", "ParameterValue_id",
                SelectParameterValueIdsByParameterSessionAndRecordNumberQuery 
                + string.Format(ProjectQueries.SelectIdsWhereClause, 1, 2, 3));
        }

        public static string GetParameterIdsByRecordNumberQuery()
        {
            return SelectParameterValueIdsByParameterSessionAndRecordNumberQuery
                   + string.Format(ProjectQueries.SelectIdsWhereClause, 0, 1, 2);
        }

        public static string GetSensorOutputIdsByRecordNumberQuery()
        {
            return SelectSensorOutputIdsBySensorSessionAndRecordNumberQuery
                    + string.Format(ProjectQueries.SelectIdsWhereClause, 0, 1, 2);
        }

        public static string GetDataRecordIdsByRecordNumberQuery()
        {
            return SelectDataRecordIdsByDataSessionAndRecordNumberQuery
                    + string.Format(ProjectQueries.SelectIdsWhereClause, 0, 1, 2);
        }

        /// <summary>
        /// Table and column names are put into the text by string.Format, not bound as parameters,
        /// so they must be the fixed names passed by the methods above.
        /// </summary>
        private static string GetDeleteTagBindingQuery(string tableName, string keyName, string innerSql)
        {
            return string.Format(ProjectQueries.OuterDeleteTagBindingSql, tableName, keyName, innerSql);
        }

        #endregion

        public static readonly string GetConfigurationByConfigurationId =
@"SELECT
ConfigurationProperty.Description AS ValueDescription,
ConfigurationProperty.DataType,
ConfigurationProperty.Format,
ConfigurationProperty.Unit,
ConfigurationProperty.RangeMin,
ConfigurationProperty.RangeMax,
ConfigurationProperty.Id,
ConfigurationPropertyCategory.Description AS PropertyDescription,
ConfigurationCategory.Description AS CategoryDescription,
ConfigurationPropertyValue.Value,
ConfigurationPropertyValue.ValueIndex,
ConfigurationNode.Description AS NodeDescription
FROM
ConfigurationCategory
INNER JOIN ConfigurationProperty ON ConfigurationCategory.Id = ConfigurationProperty.ConfigurationCategory_id
INNER JOIN ConfigurationPropertyCategory ON ConfigurationPropertyCategory.Id = ConfigurationProperty.ConfigurationPropertyCategory_id
INNER JOIN ConfigurationPropertyValue ON ConfigurationPropertyValue.ConfigurationProperty_id = ConfigurationProperty.Id
INNER JOIN ConfigurationNode ON ConfigurationNode.Id = ConfigurationProperty.ConfigurationNode_id
INNER JOIN Configuration ON Configuration.Id = ConfigurationNode.Configuration_id
WHERE
Configuration.Id = @0";

        public static readonly string GetValuesBySensorSession = 
@"SELECT
ParameterValueSummaryView.RecordNumber AS RecordNumber,
ParameterValueSummaryView.DataRecordStatusElementId AS RecordStatusId,
ParameterValueSummaryView.Timestamp AS Timestamp,
ParameterValueSummaryView.Value AS Value,
ParameterValueSummaryView.ParameterValueStatusElementId AS ValueStatusId,
ParameterValueSummaryView.SensorOutputStatusElementId As SensorOutputStatusId,
ParameterValueSummaryView.ParameterSession_id AS ParameterSession_id,
ParameterValueSummaryView.ArrayIndex as ArrayIndex,
ParameterValueSummaryView.ParameterValueId as ParameterValueId,
ParameterValueSummaryView.SensorOutputId as SensorOutputId
FROM
ParameterValueSummaryView
WHERE
ParameterValueSummaryView.SensorSession_id = @0
ORDER BY
ParameterSession_id ASC";

        public static readonly string GetParameterValuesByParameterSession =
@"SELECT
ParameterValueSummaryView.RecordNumber AS RecordNumber,
ParameterValueSummaryView.DataRecordId AS DataRecordId,
ParameterValueSummaryView.DataRecordStatusElementId AS RecordStatusId,
ParameterValueSummaryView.Timestamp AS Timestamp,
ParameterValueSummaryView.Value AS Value,
ParameterValueSummaryView.ParameterValueStatusElementId AS ValueStatusId,
ParameterValueSummaryView.SensorOutputStatusElementId As SensorOutputStatusId,
ParameterValueSummaryView.ParameterSession_id AS ParameterSession_id,
ParameterValueSummaryView.ArrayIndex as ArrayIndex,
ParameterValueSummaryView.ParameterValueId as ParameterValueId,
ParameterValueSummaryView.SensorOutputId as SensorOutputId,
ParameterValueSummaryView.SensorDescription AS SensorDescription
FROM
ParameterValueSummaryView
WHERE
--ParameterValueSummaryView.ArrayIndex is NULL and
ParameterValueSummaryView.ParameterSession_id = @0";

        /// <summary>
        /// Same columns as the query above plus ParameterValueTags, read from the view that carries
        /// the tags.
        /// </summary>
        public static readonly string GetParameterValuesByParameterSessionWithTags =
@"SELECT
ParameterValueSummaryViewWithTags.RecordNumber AS RecordNumber,
ParameterValueSummaryViewWithTags.DataRecordId AS DataRecordId,
ParameterValueSummaryViewWithTags.DataRecordStatusElementId AS RecordStatusId,
ParameterValueSummaryViewWithTags.Timestamp AS Timestamp,
ParameterValueSummaryViewWithTags.Value AS Value,
ParameterValueSummaryViewWithTags.ParameterValueStatusElementId AS ValueStatusId,
ParameterValueSummaryViewWithTags.SensorOutputStatusElementId As SensorOutputStatusId,
ParameterValueSummaryViewWithTags.ParameterSession_id AS ParameterSession_id,
ParameterValueSummaryViewWithTags.ArrayIndex as ArrayIndex,
ParameterValueSummaryViewWithTags.ParameterValueId as ParameterValueId,
ParameterValueSummaryViewWithTags.SensorOutputId as SensorOutputId,
ParameterValueSummaryViewWithTags.SensorDescription AS SensorDescription,

ParameterValueSummaryViewWithTags.ParameterValueTags AS ParameterValueTags
FROM
ParameterValueSummaryViewWithTags
WHERE
ParameterValueSummaryViewWithTags.ParameterSession_id = @0";

        /// <summary>
        /// Returns every parameter of a sensor session together with its sensor and device
        /// descriptions, ordered by id so the order stays stable between calls.
        /// </summary>
        public static readonly string GetParameterNamesBySensorSession =
@"SELECT
ParameterSession.Id,
ParameterSession.Description,
ParameterSession.Format,
ParameterSession.Unit,
ParameterSession.RangeMin,
ParameterSession.RangeMax,
ParameterSession.DataType,
ParameterSession.VectorDimension,
ParameterSession.TimeSeriesSamplingInterval,
ParameterSession.TimeSeriesNumberOfSamples,
ParameterSession.SpectrumFrequencyStart,
ParameterSession.SpectrumFrequencyResolution,
ParameterSession.SpectrumFrequencyUnit,
ParameterSession.SpectrumSize,
SensorSession.Description AS SensorDescription,
DeviceSession.Description AS DeviceDescription
FROM
ParameterSession
INNER JOIN SensorSession ON ParameterSession.SensorSession_id = SensorSession.Id
INNER JOIN DataSession ON SensorSession.DataSession_id = DataSession.Id
INNER JOIN DeviceSession ON DataSession.DeviceSession_id = DeviceSession.Id
WHERE
ParameterSession.SensorSession_id = @0
ORDER BY
ParameterSession.Id ASC";

        public static readonly string GetParametersByDataSessionId =
@"SELECT
ParameterSession.Id,
ParameterSession.Description as Parameter,
ParameterSession.Unit,
SensorSession.Description as Sensor,
SensorDefinition.NodeTypeId,
SensorDefinition.ProductNumber,
SensorDefinition.ProductName,
SensorDefinition.SensorId,
ParameterSession.RangeMin,
ParameterSession.RangeMax
FROM
ParameterSession
INNER JOIN SensorSession ON ParameterSession.SensorSession_id = SensorSession.Id
INNER JOIN SensorDefinition ON SensorDefinition.Id = SensorSession.SensorDefinition_id
WHERE
SensorSession.DataSession_id = @0";

        public static readonly string GetSensorSessionViewByDataSession =
@"select * from SensorSessionsView where DataSession_id = @0";

        /// <summary>
        /// group_concat joins the tag definition ids of each sensor output into one comma-separated
        /// string, giving one row per tagged output; the alias is used exactly as written when the
        /// rows are mapped.
        /// </summary>
        public static readonly string GetTagDefinitionSensorOutput =
@"
SELECT SensorOutput_id as Id, group_concat(TagDefinition_id) as TagDefintionIds 
FROM TagDefinitionSensorOutput 
GROUP BY SensorOutput_id";

        /// <summary>
        /// Same shape as the query above, for tags bound to data records.
        /// </summary>
        public static readonly string GetTagDefinitionDataRecord =
@"
SELECT DataRecord_id as Id, group_concat(TagDefinition_id) as TagDefintionIds 
FROM TagDefinitionDataRecord 
GROUP BY DataRecord_id";

        public static string GetRecordNumberByTimestampAndParameterSessionQuery = 
@"
SELECT dr.RecordNumber 
FROM DataRecord AS dr
INNER JOIN DataSession AS ds ON dr.DataSession_id = ds.Id
INNER JOIN SensorSession AS ss ON ss.DataSession_id = ds.Id
INNER JOIN ParameterSession AS ps ON ps.SensorSession_id = ss.Id
WHERE ps.Id = @0 AND dr.Timestamp < @1 
ORDER BY dr.Timestamp DESC";

        public static string GetRecordNumberByTimestampAndSensorSessionQuery =
@"
SELECT dr.RecordNumber
FROM DataRecord AS dr
INNER JOIN DataSession AS ds ON dr.DataSession_id = ds.Id
INNER JOIN SensorSession AS ss ON ss.DataSession_id = ds.Id
WHERE ss.Id = @0 AND dr.Timestamp < @1 
ORDER BY dr.Timestamp DESC";

        public static string GetRecordNumberByTimestampAndDataSessionQuery =
@"
SELECT RecordNumber, Timestamp 
FROM DataRecord 
WHERE DataSession_id = @0 AND Timestamp < @1 
ORDER BY Timestamp DESC";
	}
}
