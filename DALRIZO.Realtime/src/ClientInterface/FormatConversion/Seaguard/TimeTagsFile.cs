using System;
using System.Collections.Generic;
using System.IO;

namespace DALRIZO.Realtime.ClientInterface.FormatConversion.Seaguard
{
    /// <summary>
    /// The SeaGuard time tags file.
    /// </summary>
    public class TimeTagsFile
    {
        public int StorageVersion { get; private set; }

        public List<TimeTagMark> TimeTagMarks { get; private set; }

        internal TimeTagsFile()
        {
            // New files start at storage version 2; Read overwrites this with the value stored in
            // the file.
            StorageVersion = 2;
            TimeTagMarks = new List<TimeTagMark>();
        }

        /// <summary>
        /// Adds the record.
        /// </summary>
        /// <param name="timestamp">The timestamp.</param>
        /// <param name="filePosition">The file position.</param>
        internal void AddRecord(DateTime timestamp, int filePosition)
        {
            TimeTagMarks.Add(new TimeTagMark(timestamp, filePosition));
        }

        /// <summary>
        /// Reads a SeaGuard time tag file. This file contains a list of time-value pairs.
        /// </summary>
        /// <param name="path">The path to the time tags file.</param>
        internal void Read(string path)
        {
            using (var reader = new BinaryReader(File.Open(path, FileMode.Open, FileAccess.Read), System.Text.Encoding.Unicode))
            {
                // Record count is taken from the file length, not stored in the file; a trailing
                // partial record is ignored by the integer division.
                long size = reader.BaseStream.Length;

                // Store version takes up 4 bytes
                size -= 4;

                // Each record contains 1 DateTime and one int
                int maxRecords = (int)(size / TimeTagMark.SerializedLength);

                // The version is read before the records because Write puts it first; the loop
                // trusts the length-derived count rather than checking for end of stream.
                StorageVersion = reader.ReadInt32();
                for (int i = 0; i < maxRecords; ++i)
                {
                    var record = new TimeTagMark();
                    record.Read(reader);
                    TimeTagMarks.Add(record);
                }
            }
        }

        internal void Write(string path)
        {
            // FileMode.Create truncates an existing file, so a shorter list never leaves stale
            // records behind.
            using (var writer = new BinaryWriter(File.Open(path, FileMode.Create, FileAccess.Write), System.Text.Encoding.Unicode))
            {
                writer.Write(StorageVersion);
                foreach (TimeTagMark record in TimeTagMarks)
                {
                    record.Write(writer);
                }
            }
        }
    }
}
