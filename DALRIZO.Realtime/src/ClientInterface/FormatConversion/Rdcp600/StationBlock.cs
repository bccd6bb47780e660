using System;
using System.Linq;
using System.IO;
using System.Globalization;

namespace DALRIZO.Realtime.ClientInterface.FormatConversion.Rdcp600
{
    /// <summary>
    /// 
    /// </summary>
    [CLSCompliant(false)]
    public class StationBlock
    {
        /// <summary>
        /// Block ID (to check for errors).
        /// </summary>
        public UInt32 BlockId { get; private set; }

        /// <summary>
        /// Usually "Instrument" as the recorder is symbolically part of some instrument.
        /// </summary>
        public String InstrumentType { get; private set; }

        /// <summary>
        /// The serial number of the logger. E.g. "314160524"
        /// </summary>
        public string SerialNumber { get; private set; }

        /// <summary>
        /// <b>Owner</b> of the instrument.
        /// </summary>
        public String InstrumentOwner { get; private set; }

        /// <summary>
        /// <b>Function</b> of the instrument. E.g. "Baltic Sea platform #1"
        /// </summary>
        public String InstrumentMainFunction { get; private set; }

        /// <summary>
        /// Reference reading at deployment time.
        /// </summary>
        public UInt32 ReferenceReading { get; private set; }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // A null field concatenates as empty text, e.g. "Instrument, 314160524, " when the
            // function is missing.
            return InstrumentType + ", " + SerialNumber + ", " + InstrumentMainFunction;
        }

        /// <summary>
        /// fileVersion comes from the file header and decides the width of the serial number field.
        /// The reader must be positioned at StationInfoBlockPointer.
        /// </summary>
        internal void Read(BinaryReader reader, UInt32 fileVersion)
        {
            // The block ID is read but not validated.
            BlockId = reader.Read_DWORD();

            //WCHAR        m_InstrumentType[Rdcp600Constants.RDCP600_MAX_STR_LEN];
            InstrumentType = reader.Read_NULL_TERMINATED_UNICODE();

            // DWORD        m_InstrumentSerialNumber                                                       
            // Changed to WCHAR          m_InstrumentSerialNumber[RDCP600_MAX_STR_LEN];        for file version 3 and above 
            SerialNumber = fileVersion >= 3 ? reader.Read_NULL_TERMINATED_UNICODE() : reader.Read_DWORD().ToString(CultureInfo.InvariantCulture);






            //WCHAR        m_InstrumentOwner[Rdcp600Constants.RDCP600_MAX_STR_LEN];
            InstrumentOwner = reader.Read_NULL_TERMINATED_UNICODE();

            //WCHAR        m_InstrumentMainFunction[Rdcp600Constants.RDCP600_MAX_STR_LEN];
            InstrumentMainFunction = reader.Read_NULL_TERMINATED_UNICODE();

            //DWORD        m_ReferenceReading;          // (from Bar2Unit::m_PointerReadingAtDeployment)
            ReferenceReading = reader.Read_DWORD();
        }
    }
}
