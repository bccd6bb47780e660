using System;
using System.Text;
using System.IO;

namespace DALRIZO.Realtime.ClientInterface.FormatConversion.Rdcp600
{
    /// <summary>
    /// 
    /// </summary>
    [CLSCompliant(false)]
    public class DataDescriptionFileHeader
    {
        /// <summary>
        /// 
        /// </summary>
        public const int FileTypeFieldLength = 40;

        /// <summary>
        /// 
        /// </summary>
        public string FileType { get; private set; }

        /// <summary>
        /// 
        /// </summary>
        public UInt32 FileVersion { get; private set; }

        /// <summary>
        /// 
        /// </summary>
        public Boolean DataFileCompressed { get; private set; }

        /// <summary>
        /// Determines the format of floating point numbers in the file.
        /// </summary>
        public EDecimalFormat DecimalFormat { get; private set; }

        /// <summary>
        /// Memory address where the StationBlock begins.
        /// </summary>
        public UInt32 StationInfoBlockPointer { get; private set; }

        /// <summary>
        /// Memory address where the <see cref="DeploymentInfoBlock"/> begins.
        /// </summary>
        public UInt32 DeploymentInfoBlockPointer { get; private set; }

        /// <summary>
        /// Memory address where the <see cref="SensorDescriptionBlock"/> begins.
        /// </summary>
        public UInt32 SensorDescriptionBlockPointer { get; private set; }

        /// <summary>
        /// Memory address where the <see cref="DataBlock"/> begins.
        /// </summary>
        public UInt32 DataBlockPointer { get; private set; }

        /// <summary>
        /// The relative (not fully qualified - c.f. documentation) name of the first data file (payloads) making up the body of this log file.
        /// </summary>
        public string FirstDataFileName { get; private set; }


        /// <summary>
        /// The reader must be at the start of the file. Every later block is found through the
        /// pointers read here.
        /// </summary>
        internal void Read(BinaryReader reader)
        {
            // The file type is a fixed 40-byte field, i.e. up to 20 UTF-16 characters.
            byte[] content = new byte[FileTypeFieldLength];
            reader.Read(content, 0, FileTypeFieldLength);
            // Trim('\0') removes the null padding from both ends, so a short type name comes back
            // without trailing zeros.
            FileType = System.Text.Encoding.Unicode.GetString(content).Trim('\0');
            
            // StationBlock.Read takes this version and switches the serial number to a string for
            // version 3 and above.
            FileVersion = reader.Read_DWORD();
            DataFileCompressed = reader.Read_BOOL();
            
            // True selects IEEE, false selects EDecimalFormat.Float.
            Boolean dataFileInIeee = reader.Read_BOOL();
            DecimalFormat = dataFileInIeee ? EDecimalFormat.IEEE : EDecimalFormat.Float;
            
            // The four pointers are read in this fixed order: station, deployment, sensor
            // description, data.
            StationInfoBlockPointer = reader.Read_DWORD();
            DeploymentInfoBlockPointer = reader.Read_DWORD();
            SensorDescriptionBlockPointer = reader.Read_DWORD();
            DataBlockPointer = reader.Read_DWORD();
            // A variable-length string read last, so the header size depends on the file name
            // length.
            FirstDataFileName = reader.Read_NULL_TERMINATED_UNICODE();
        }
    }
}
