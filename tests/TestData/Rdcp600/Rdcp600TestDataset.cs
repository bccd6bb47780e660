using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace DALRIZO.TestData
{
    /// <summary>
    /// Writes a small RDCP600 dataset folder in the binary layout that Rdcp600BinaryDataset reads:
    /// RDCPConfig.cfg, DataDescriptionFile.dsu2, DATA0001.dat (records 0-1, chained to DATA0002.dat),
    /// DATA0002.dat (record 2) and DataSetLink.lnk, which links to the sibling folder
    /// <see cref="LinkedFolderName"/> holding DATA0003.dat (record 3).
    /// Configured: battery voltage, compass/tilt, temperature, and a speed-only profile with one
    /// column (after the surface cell column) of two cells with horizontal speed, direction and
    /// vertical speed; the standard deviation, beam speed and signal strength profiles are off.
    /// Values are stored as 8-byte IEEE numbers.
    /// </summary>
    public static class Rdcp600TestDataset
    {
        public const int RecordCount = 4;
        public const string StationSerialNumber = "1234";
        public const uint TemperatureSerialNumber = 555;
        public const uint CompassSerialNumber = 777;
        public const string LinkedFolderName = "Part2";
        public const ushort BatteryParamId = 1, PitchParamId = 10, RollParamId = 11, HeadingParamId = 12, TemperatureParamId = 20;
        /// <summary>First raw id of the profile column; 3 ids per cell, 2 cells.</summary>
        public const ushort ProfileParamId = 100;
        public const int ProfileCellCount = 2;
        public const string Altitude = "12";
        public static readonly DateTime DeploymentTime = new DateTime(2020, 5, 1, 12, 0, 0, DateTimeKind.Utc);

        public static readonly ushort[] ParamIds =
        {
            BatteryParamId, PitchParamId, RollParamId, HeadingParamId, TemperatureParamId,
            ProfileParamId, ProfileParamId + 1, ProfileParamId + 2, ProfileParamId + 3, ProfileParamId + 4, ProfileParamId + 5
        };

        /// <summary>Value stored for a parameter in a record.</summary>
        public static double Value(int record, ushort paramId)
        {
            return paramId + record * 0.5;
        }

        public static DateTime RecordTime(int record)
        {
            return DeploymentTime.AddMinutes(10 * record);
        }

        /// <summary>
        /// Writes the dataset into <paramref name="folder"/> (created) and its sibling folder.
        /// </summary>
        public static void Write(string folder)
        {
            Directory.CreateDirectory(folder);
            string linked = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar)), LinkedFolderName);
            Directory.CreateDirectory(linked);
            File.WriteAllBytes(Path.Combine(folder, "RDCPConfig.cfg"), ConfigFile());
            File.WriteAllBytes(Path.Combine(folder, "DataDescriptionFile.dsu2"), DescriptionFile());
            WriteDataFile(Path.Combine(folder, "DATA0001.dat"), new[] { 0, 1 }, "DATA0002.dat");
            WriteDataFile(Path.Combine(folder, "DATA0002.dat"), new[] { 2 }, null);
            WriteDataFile(Path.Combine(linked, "DATA0003.dat"), new[] { 3 }, null);
            File.WriteAllBytes(Path.Combine(folder, "DataSetLink.lnk"), Build(w =>
            {
                Str(w, "RDCP600 Link");
                w.Write(1u);
                w.Write(DeploymentTime.AddDays(1).ToFileTimeUtc());
                Str(w, LinkedFolderName);
                Str(w, "DATA0003.dat");
            }));
        }

        private static byte[] ConfigFile()
        {
            return Build(w =>
            {
                w.Write((ushort)2); // config version
                foreach (var s in new[] { "0.5", "0.25", "0.5", "0.75", "1", "1", "30" }) Str(w, s); // hardware
                w.Write((byte)0);
                w.Write((byte)0); w.Write((ushort)0); w.Write((ushort)0); w.Write(0u); // pressure: none
                w.Write((byte)1); w.Write(PitchParamId); w.Write(RollParamId); w.Write(HeadingParamId); // compass/tilt
                // profile
                w.Write((byte)1); w.Write((byte)0); w.Write(0.5f); w.Write(2u); w.Write(50u);
                w.Write((byte)0); w.Write((byte)0); w.Write((ushort)0); w.Write(0u); w.Write(0u);
                w.Write((byte)1); w.Write(2u); // speed profile, surface column + one column
                Column(w, 90, 1);
                Column(w, ProfileParamId, ProfileCellCount);
                for (int i = 0; i < 3; i++) // std dev, beam speed, signal strength: off, no columns
                {
                    w.Write((byte)0); w.Write(0u);
                }
                // site info
                w.Write(25f); w.Write(1.5f); w.Write(9.81f); w.Write((byte)0);
                foreach (var s in new[] { "60N", "5E", "0", "Tester", "Test Bay" }) Str(w, s);
                // SR10: temperature only
                w.Write(0u); w.Write(0u);
                w.Write((byte)0); w.Write((ushort)0);
                w.Write((byte)1); w.Write(TemperatureParamId);
                for (int i = 0; i < 4; i++) { w.Write((byte)0); w.Write((ushort)0); }
                for (int i = 0; i < 3; i++) { w.Write((byte)0); w.Write((ushort)0); } // virtual sensors
                // timing
                w.Write(DeploymentTime.ToFileTimeUtc()); w.Write(1u); w.Write(600u); w.Write(1u); w.Write(0u); w.Write(300u);
                w.Write((ushort)0); w.Write((byte)0); w.Write((byte)0); w.Write(0u);
                w.Write((byte)1); w.Write(BatteryParamId); // battery
                for (int i = 0; i < 7; i++) w.Write(0f); // site fixed parameters
                w.Write(1500u);
                for (int i = 0; i < 6; i++) w.Write((byte)0);
                w.Write((byte)0); w.Write((ushort)0); // ping count
                w.Write((byte)0); for (int i = 0; i < 9; i++) w.Write((ushort)0); // wave (version 2)
                w.Write((byte)0); w.Write((byte)0); w.Write(0u); w.Write(0u);
                w.Write((ushort)3); w.Write((ushort)14); // version info
                foreach (var s in new[] { "CE", "6.0", "1", "RDCP", "1.2", "34" }) Str(w, s);
                w.Write(5u); w.Write(6u); w.Write((byte)1); w.Write(7u); w.Write(8u);
                w.Write((byte)0); w.Write((ushort)0); // pulse attenuation
            });
        }

        private static void Column(BinaryWriter w, ushort initialParamId, int cellCount)
        {
            w.Write(initialParamId); w.Write((byte)0); w.Write(1f); w.Write(2f); w.Write((ushort)cellCount); w.Write(0f);
        }

        private static byte[] DescriptionFile()
        {
            return Build(w =>
            {
                var type = new byte[40];
                Encoding.Unicode.GetBytes("RDCP600 Data").CopyTo(type, 0);
                w.Write(type);
                w.Write(3u); // file version
                w.Write(0u); // not compressed
                w.Write(1u); // IEEE values
                for (int i = 0; i < 4; i++) w.Write(0u); // block pointers
                Str(w, "DATA0001.dat");
                // station block
                w.Write(1u); Str(w, "RDCP600"); Str(w, StationSerialNumber); Str(w, "Owner"); Str(w, "Current Profiler"); w.Write(0u);
                // deployment block
                w.Write(2u); w.Write(DeploymentTime.ToFileTimeUtc()); w.Write(0L); w.Write(1u);
                Str(w, "5E"); Str(w, "60N"); Str(w, Altitude); w.Write(1.5); Str(w, "Test Bay"); Str(w, "Tester");
                // sensor description block + sensor blocks
                w.Write(3u); w.Write(2u); w.Write(0u); w.Write(0u);
                Sensor(w, "Temperature 4060", TemperatureSerialNumber, "SR10 Sensor", TemperatureParamId, "Temperature", "DegC");
                Sensor(w, "Compass 4100", CompassSerialNumber, "Compass", HeadingParamId, "Heading", "Deg");
            });
        }

        private static void Sensor(BinaryWriter w, string description, uint serial, string type, ushort paramId, string paramDescription, string unit)
        {
            w.Write(4u); Str(w, description); w.Write(serial); Str(w, type); w.Write(DeploymentTime.AddYears(-1).ToFileTimeUtc());
            w.Write(1u); w.Write(0u);
            w.Write(5u); Str(w, paramDescription); w.Write(paramId); Str(w, unit);
        }

        private static void WriteDataFile(string path, int[] records, string nextFileName)
        {
            string name = Path.GetFileName(path);
            var content = new List<byte>();
            for (int i = 0; i < records.Length; i++)
            {
                bool last = i == records.Length - 1;
                string next = last && nextFileName != null ? nextFileName : name;
                int length = DataBlock(records[i], 0, next).Length;
                // Within a file the next record starts right after this one; the file length marks the end.
                uint pointer = last && nextFileName != null ? 0u : (uint)(content.Count + length);
                content.AddRange(DataBlock(records[i], pointer, next));
            }
            File.WriteAllBytes(path, content.ToArray());
        }

        private static byte[] DataBlock(int record, uint nextPointer, string nextFileName)
        {
            return Build(w =>
            {
                w.Write(6u);
                w.Write(RecordTime(record).ToFileTimeUtc());
                w.Write((uint)ParamIds.Length);
                foreach (var id in ParamIds)
                {
                    w.Write(id);
                    w.Write(Value(record, id));
                    w.Write((byte)0);
                }
                w.Write(nextPointer);
                Str(w, nextFileName);
                w.Write((ushort)0);
            });
        }

        private static void Str(BinaryWriter w, string s)
        {
            w.Write(Encoding.Unicode.GetBytes(s + "\0"));
        }

        private static byte[] Build(Action<BinaryWriter> write)
        {
            using (var stream = new MemoryStream())
            using (var w = new BinaryWriter(stream))
            {
                write(w);
                w.Flush();
                return stream.ToArray();
            }
        }
    }
}
