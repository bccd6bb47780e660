/*
 * Holds a project's id, name, description, path, creation and last-access times and dataset count
 * as settable properties, with no behavior.
 */
using System;

namespace DALRIZO.DataStudio.Data.Application
{
    public class ProjectInfo
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Path { get; set; }
        public DateTime LastAccessed { get; set; }
        public DateTime CreatedTime { get; set; }
        public long DatasetCount { get; set; }
    }
}
