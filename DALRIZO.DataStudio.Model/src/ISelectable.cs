/*
 * Declares items identified by record number that can gain or lose a tag at record, sensor or
 * parameter level.
 */
using DALRIZO.DataStudio.Data.Project.Model;

namespace DALRIZO.DataStudio.Model {
    public enum ETagLevel{
        Record,
        Sensor,
        Parameter
    }

    public interface ISelectable{
        long RecordNumber { get; }
        void AddTag(TagDefinition tag, ETagLevel level);
        void RemoveTag(TagDefinition tag, ETagLevel level);
    }
}
