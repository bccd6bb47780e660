/*
 * Reads a binary data description file and its profile configuration into objects whose properties
 * have private setters. DataDescriptionFile.Read opens the file and reads, in stream order, the
 * header, station block, deployment info block, sensor description block and then one sensor block
 * per sensor count, all from one BinaryReader. ProfileConfig and ParameterBlock fill their
 * properties from a reader in a fixed sequence, so the order of reads must match the byte layout
 * exactly. Once Read has run, FindSensorBlockInfoFromParamId looks up sensor details by parameter
 * id.
 */
namespace DALRIZO.Realtime.ClientInterface.FormatConversion.Rdcp600
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Xml.Serialization;
    using DALRIZO.Realtime.ClientInterface.Utilities;

    /// <summary>
    /// Contains information about what is configured to be included in the profile datagram.
    /// </summary>
    [CLSCompliant(false)]
    public class ProfileConfig
    {
        public bool UseDefaultPingSetup { get; private set; }

        public bool UseSurfaceCell { get; private set; }

        public double PingDuration { get; private set; }

        public uint PowerLevel { get; private set; }

        public uint PingDuty { get; private set; }

        public bool UseRectangularCoordinates { get; private set; }

        public bool UseSensorDerivedSpeedOfSound { get; private set; }

        public ushort CompassTiltSource { get; private set; }

        public uint CANNodeId { get; private set; }

        public uint SurfaceCellMode { get; private set; }

        public bool SpeedProfileAvailable { get; private set; }

        public uint SpeedProfileCount { get; private set; }

        public List<ColumnParameters> SpeedColumnParameters { get; private set; }

        public bool StdDevProfileAvailable { get; private set; }

        public Dictionary<int, UInt16> MapStdDevColumnIndexToInitialParamId { get; private set; }

        public uint StdDevProfileCount { get; private set; }

        public bool BeamSpeedProfileAvailable { get; private set; }

        public Dictionary<int, UInt16> MapBeamSpeedColumnIndexToInitialParamId { get; private set; }

        public uint BeamSpeedProfileCount { get; private set; }

        public bool SignalStrengthProfileAvailable { get; private set; }

        public Dictionary<int, UInt16> MapSignalStrengthColumnIndexToInitialParamId { get; private set; }

        public uint SignalStrengthProfileCount { get; private set; }

        /// <summary>
        /// Consumes fields from the reader's current position in a fixed order. Every flag byte
        /// counts as true only when it equals exactly 1, so a byte of 2 reads as false.
        /// </summary>
        internal void Read(BinaryReader reader)
        {
            UseDefaultPingSetup = reader.Read_BYTE() == 1;
            UseSurfaceCell = reader.Read_BYTE() == 1;
            PingDuration = reader.Read_DOUBLE(EDecimalFormat.Float);
            PowerLevel = reader.Read_DWORD();
            PingDuty = reader.Read_DWORD();

            UseRectangularCoordinates = reader.Read_BYTE() == 1;
            UseSensorDerivedSpeedOfSound = reader.Read_BYTE() == 1;

            CompassTiltSource = reader.Read_WORD();
            CANNodeId = reader.Read_DWORD();

            SurfaceCellMode = reader.Read_DWORD();

            SpeedProfileAvailable = reader.Read_BYTE() == 1;
            // The Available flag does not gate reading. The count alone decides how many column
            // entries follow, here and in the three sections below.
            SpeedProfileCount = reader.Read_DWORD();

            SpeedColumnParameters = new List<ColumnParameters>();
            // With a count of 3, three entries are read and only the first gets isFirst true. With
            // a count of 0, nothing is read, but one default surface cell entry is added. The list
            // then holds 1 entry while SpeedProfileCount stays 0.
            if (SpeedProfileCount > 0)
            {
                for (int i = 0; i < SpeedProfileCount; i++)
                {
                    ColumnParameters columnParameter = new ColumnParameters();
                    bool isFirst = i == 0;
                    columnParameter.Read(reader, isFirst);
                    SpeedColumnParameters.Add(columnParameter);
                }
            }
            else
            {
                ColumnParameters columnParameter = new ColumnParameters();
                columnParameter.SetToDefaultSurfaceCell();
                SpeedColumnParameters.Add(columnParameter);
            }

            // Each of the next three sections reads N words for a count of N, keyed 0 to N-1.
            // Unlike the speed section, a count of 0 leaves the map empty.
            StdDevProfileAvailable = reader.Read_BYTE() == 1;
            StdDevProfileCount = reader.Read_DWORD();
            MapStdDevColumnIndexToInitialParamId = new Dictionary<int, UInt16>();
            for (int i = 0; i < StdDevProfileCount; i++)
            {
                UInt16 paramId = reader.Read_WORD();
                MapStdDevColumnIndexToInitialParamId.Add(i, paramId);
            }

            BeamSpeedProfileAvailable = reader.Read_BYTE() == 1;
            BeamSpeedProfileCount = reader.Read_DWORD();
            MapBeamSpeedColumnIndexToInitialParamId = new Dictionary<int, UInt16>();
            for (int i = 0; i < BeamSpeedProfileCount; i++)
            {
                UInt16 paramId = reader.Read_WORD();
                MapBeamSpeedColumnIndexToInitialParamId.Add(i, paramId);
            }

            SignalStrengthProfileAvailable = reader.Read_BYTE() == 1;
            SignalStrengthProfileCount = reader.Read_DWORD();
            MapSignalStrengthColumnIndexToInitialParamId = new Dictionary<int, UInt16>();
            for (int i = 0; i < SignalStrengthProfileCount; i++)
            {
                UInt16 paramId = reader.Read_WORD();
                MapSignalStrengthColumnIndexToInitialParamId.Add(i, paramId);
            }
        }
    }

    /// <summary>
    /// One parameter description in the file. It is read field by field in the order shown in its
    /// Read method.
    /// </summary>
    [CLSCompliant(false)]
    public class ParameterBlock
    {
        public uint BlockId { get; private set; }

        public string ParameterDescription { get; private set; }

        public UInt16 ParameterId { get; private set; }

        public string ParameterUnit { get; private set; }

        /// <summary>
        /// For id 5, description "Speed" and unit "cm/s", this gives "5, Speed [cm/s]".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}, {1} [{2}]", this.ParameterId, this.ParameterDescription, this.ParameterUnit);
        }

        internal void Read(BinaryReader reader)
        {
            this.BlockId = reader.Read_DWORD();
            this.ParameterDescription = reader.Read_NULL_TERMINATED_UNICODE();
            this.ParameterId = reader.Read_WORD();
            this.ParameterUnit = reader.Read_NULL_TERMINATED_UNICODE();
        }
    }

    [CLSCompliant(false)]
    public class DataDescriptionFile
    {
        public const int CurrentFileVersion = 3;

        public DataDescriptionFileHeader Header { get; private set; }

        public StationBlock StationBlock { get; private set; }

        public DeploymentInfoBlock DeploymentInfoBlock { get; private set; }

        public SensorDescriptionBlock SensorDescriptionBlock { get; private set; }

        public IList<SensorBlock> SensorBlocks { get; private set; }

        internal void Read(string path)
        {
            // FileMode.Open throws if the file does not exist. Encoding.Unicode makes the reader
            // treat text as UTF-16 little-endian. Disposing the reader at the end of the using
            // block closes the stream.
            using (BinaryReader reader = new BinaryReader(File.Open(path, FileMode.Open, FileAccess.Read), Encoding.Unicode))
            {
                // The header must come first, because its FileVersion is needed to parse the
                // station block.
                this.Header = new DataDescriptionFileHeader();
                this.Header.Read(reader);

                this.StationBlock = new StationBlock();

                // The station block might differ between differnet file versions, so an extra parameter is given when parsing the data block.
                this.StationBlock.Read(reader, this.Header.FileVersion);

                // The deployment info must be read before the sensor blocks, because its
                // TimeFormat is passed to each of them.
                this.DeploymentInfoBlock = new DeploymentInfoBlock();
                this.DeploymentInfoBlock.Read(reader);

                this.SensorDescriptionBlock = new SensorDescriptionBlock();
                this.SensorDescriptionBlock.Read(reader);

                this.SensorBlocks = new List<SensorBlock>();
                // The loop runs SensorCount times, so a count of 0 leaves SensorBlocks empty.
                for (int i = 0; i < this.SensorDescriptionBlock.SensorCount; i++)
                {
                    SensorBlock block = new SensorBlock();
                    block.Read(reader, this.DeploymentInfoBlock.TimeFormat);
                    this.SensorBlocks.Add(block);
                }
            }
        }

        /// <summary>
        /// Needs Read to have run, since SensorBlocks is only assigned there. It returns details
        /// for the first sensor block, in file order, that has a parameter block with this id. If
        /// no block matches, the three defaults are used instead, and the type defaults to null.
        /// </summary>
        internal SensorBlockInfo FindSensorBlockInfoFromParamId(UInt16 paramId, string defaultSerialNumber, string defaultDescription, string defaultSensorType = null)
        {
            SensorBlock sensorBlock = this.SensorBlocks.FirstOrDefault(
                (sensor) =>
                {
                    return sensor.ParameterBlocks.Any((block) => { return block.ParameterId == paramId; });
                });

            // A new SensorBlockInfo is created on every call, so the result is never null.
            SensorBlockInfo sensorBlockInfo = new SensorBlockInfo();
            if (sensorBlock != null)
            {
                sensorBlockInfo.SerialNumber = sensorBlock.SensorSerialNumber.ToInvString();
                sensorBlockInfo.Description = sensorBlock.SensorDescription;
                sensorBlockInfo.Type = sensorBlock.SensorType;
            }
            else
            {
                sensorBlockInfo.SerialNumber = defaultSerialNumber;
                sensorBlockInfo.Description = defaultDescription;
                sensorBlockInfo.Type = defaultSensorType;
            }
            return sensorBlockInfo;
        }
    }
}
