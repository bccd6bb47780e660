/*
 * Reads a binary link file whose fields follow each other in this order: a null-terminated Unicode
 * file type, a DWORD version, a FILETIME, and two more null-terminated strings.
 */
namespace DALRIZO.Realtime.ClientInterface.FormatConversion.Rdcp600
{
    using System;
    using System.IO;
    using System.Text;
    using DALRIZO.Realtime.RTOutSchema;

    [CLSCompliant(false)]
    public class LinkFile
    {
        public string FileType { get; private set; }
        public UInt32 FileVersion { get; private set; }
        public DateTime LinkTime { get; private set; }
        public string RelativePath { get; private set; }
        public string FirstDataFileName { get; private set; }

        public override string ToString()
        {
            return "Relative path: " + RelativePath;
        }

        /// <summary>
        /// Each read consumes bytes in sequence, so the call order must match the file layout.
        /// timeFormat is passed to Read_FILETIME to choose the DateTimeKind of LinkTime.
        /// </summary>
        internal void Read(string path, DateTimeKind timeFormat)
        {
            // Opens the file read-only and closes it when the using block ends. A missing file
            // throws from File.Open, and a failed read leaves the earlier properties already set.
            using (BinaryReader reader = new BinaryReader(File.Open(path, FileMode.Open, FileAccess.Read), Encoding.Unicode))
            {
                FileType = reader.Read_NULL_TERMINATED_UNICODE();
                FileVersion = reader.Read_DWORD();
                LinkTime = reader.Read_FILETIME(timeFormat);
                RelativePath = reader.Read_NULL_TERMINATED_UNICODE();
                FirstDataFileName = reader.Read_NULL_TERMINATED_UNICODE();
            }
        }
    }
}
