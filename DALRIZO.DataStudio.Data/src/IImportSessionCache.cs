/*
 * Per-import lookup state shared by the entity PopulateAndPersist methods. It resolves status
 * codes to status ids and status levels to tag ids, and tracks which record numbers have already
 * been imported for each data session. It also holds the device, data and configuration rows of
 * the current import, with keyed collections of rows that were already created. ImporterTarget
 * inserts a configuration only while Configuration is still null.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using DALRIZO.Realtime.RTOutSchema;
using DALRIZO.DataStudio.Data.Project.Model;
using Configuration = DALRIZO.DataStudio.Data.Project.Model.Configuration;

namespace DALRIZO.DataStudio.Data
{
    public interface IImportSessionCache
    {
        // Ids
        long? GetStatusId(int statusCode);
        /// <summary>
        /// Returns false when no tag exists for the level; ParameterValue then writes no status tag
        /// link.
        /// </summary>
        bool TryGetTagId(EStatusLevel statusLevel, out long tagId);

        // Imported Data
        IDictionary<DataSession, HashSet<long>> ImportedRecordNumbers { get; }

        DeviceSession DeviceSession { get; set; }
        DataSession DataSession { get; set; }
        Configuration Configuration { get; set; }
        KeyedCollection<Tuple<long, string>, ConfigurationNode> ConfigurationNodes { get; }
        KeyedCollection<string, ConfigurationCategory> ConfigurationCategories { get; }
        KeyedCollection<string, ConfigurationPropertyCategory> ConfigurationPropertyCategories { get; }
        KeyedCollection<Tuple<long, string>, ParameterSession> ParameterSessions { get; }
        KeyedCollection<long, CellParameterSession> CellParameterSessions { get; }
        KeyedCollection<Tuple<long, string>, ProfileSession> ProfileSessions { get; }
        /// <summary>
        /// A plain list of pairs rather than a keyed collection, so lookups by the string scan the
        /// list.
        /// </summary>
        IList<Tuple<SensorSession, string>> SensorSessionsWithSensorId { get; }
    }
}
