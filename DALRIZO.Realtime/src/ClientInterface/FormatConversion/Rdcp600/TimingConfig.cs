using System;
using System.IO;

namespace DALRIZO.Realtime.ClientInterface.FormatConversion.Rdcp600
{
    /// <summary>
    /// 
    /// </summary>
    [CLSCompliant(false)]
    public class TimingConfig
    {
        /// <summary>
        /// The start of the first recording.
        /// </summary>
        public DateTime RecordingStart { get; private set; }

        /// <summary>
        /// Indicates the interval at which to check if any sensors need recording. [milliseconds?]
        /// </summary>
        public UInt32 PingInterval { get; private set; }

        /// <summary>
        /// Indicates the interval between two consecutive recordings.
        /// </summary>
        public UInt32 RecordingInterval { get; private set; }

        /// <summary>
        /// Indicates the number of recordings that will make up a record set.
        /// </summary>
        public UInt32 RecordingsInRecordSet { get; private set; }

        /// <summary>
        /// Indicates the time that elapses between two consecutive record sets.
        /// </summary>
        public UInt32 TimeBetweenRecordSets { get; private set; }

        /// <summary>
        /// Indicates the number of pings that take place before a sensor will be pinged for the second time in a given recording. [?]
        /// </summary>
        public UInt32 PingsInRecordingInterval { get; private set; }

        /// <summary>
        /// 1 if burst mode is activated, 0 otherwise.
        /// </summary>
        public bool BurstMode { get; private set; }

        /// <summary>
        /// "1" if executor should continuously record pressure in world coordinates, "0" otherwise.
        /// </summary>
        public bool ContinuousPressure { get; private set; }

        /// <summary>
        /// Set to "1" if only a portion of the day shall be used in recordings, otherwise "0".
        /// </summary>
        public bool OnlyRecordPartOfDay { get; private set; }

        /// <summary>
        /// Pressure interval, applicable if <see cref="ContinuousPressure"/> is "1".
        /// </summary>
        public UInt32 PressureInterval { get; private set; }


        /// <summary>
        /// Fields must be read in exactly this order and width. FILETIME is 8 bytes, DWORD 4, WORD
        /// 2 and BYTE 1, so the block spans 8 + 5×4 + 2 + 1 + 1 + 4 = 36 bytes. The recording start
        /// is read as UTC. The three flags are true only when the stored value is exactly 1, so any
        /// other nonzero value reads as false. Reading consumes the stream, so the reader must
        /// already be positioned at this block.
        /// </summary>
        internal void Read(BinaryReader reader)
        {
            //AMConfTime                      m_RecordingStart;           // Recording start (see recorder section) [Zulu time]
            RecordingStart = reader.Read_FILETIME(DateTimeKind.Utc);

            // DWORD                           m_PingInterval;             // Cycle time for sensor communication tryout on the WiDomFonetrol242Bus
            PingInterval = reader.Read_DWORD();

            // DWORD                           m_RecordingInterval;        //Interval between recording
            RecordingInterval = reader.Read_DWORD();

            // DWORD                           m_RecordingsInRecordSet;    //Number of recordings included in a record set
            RecordingsInRecordSet = reader.Read_DWORD();

            // DWORD                           m_TimeBetweenRecordSets;    //time between record sets
            TimeBetweenRecordSets = reader.Read_DWORD();

            // DWORD                           m_PingsInRecordingInterval; //Ping's in a recording's intervalin which to wait for responses
            PingsInRecordingInterval = reader.Read_DWORD();

            // WORD                            m_BurstRecording;           //if (1 == BurstMode) => executor utilities burst mode
            BurstMode = reader.Read_WORD() == 1;

            // BYTE                            m_ContinuousPressure;       //if(1 == ContinuousPressure) => executor will continuously record pressure,
            ContinuousPressure = reader.Read_BYTE() == 1;

            // BYTE                            m_OnlyRecordPartOfDay;      // 1 if we only want to record part of the day
            OnlyRecordPartOfDay = reader.Read_BYTE() == 1;

            // DWORD                           m_PressureInterval;
            PressureInterval = reader.Read_DWORD();
        }
    }
}
