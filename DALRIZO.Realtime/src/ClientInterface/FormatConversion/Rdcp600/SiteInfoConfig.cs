using System.IO;

namespace DALRIZO.Realtime.ClientInterface.FormatConversion.Rdcp600
{
    /// <summary>
    /// 
    /// </summary>
    public class SiteInfoConfig
    {

        //double       m_EstimatedInstallationDepth[RDCP600_MAX_STR_LEN]; // unit [m] (for NS950 this was "double" which spanned the entire alloted space)
        /// <summary>
        /// 
        /// </summary>
        public double EstimatedInstallationDepth { get; private set; }

        //double       m_MagneticCorrection;                              // unit [nT]
        /// <summary>
        /// 
        /// </summary>
        public double MagneticCorrection { get; private set; }

        //double       m_LocalG;                                          // unit [milliGal]
        /// <summary>
        /// 
        /// </summary>
        public double LocalG { get; private set; }

        //bool         m_UpsideDown;
        /// <summary>
        /// 
        /// </summary>
        public bool UpsideDown { get; private set; }

        //WCHAR        m_Latitude[Rdcp600Constants.RDCP600_MAX_STR_LEN];
        /// <summary>
        /// 
        /// </summary>
        public string Latitude { get; private set; }


        //WCHAR        m_Longitude[Rdcp600Constants.RDCP600_MAX_STR_LEN];
        /// <summary>
        /// 
        /// </summary>
        public string Longitude { get; private set; }

        //WCHAR        m_Altitude[Rdcp600Constants.RDCP600_MAX_STR_LEN];
        /// <summary>
        /// 
        /// </summary>
        public string Altitude { get; private set; }

        //WCHAR        m_Responsible[Rdcp600Constants.RDCP600_MAX_STR_LEN];
        /// <summary>
        /// 
        /// </summary>
        public string Responsible { get; private set; }

        //WCHAR        m_LocationName[Rdcp600Constants.RDCP600_MAX_STR_LEN];
        /// <summary>
        /// 
        /// </summary>
        public string LocationName { get; private set; }




        /// <summary>
        /// Field order must match the file layout. Each read advances the reader, so no field can
        /// be skipped or reordered.
        /// </summary>
        internal void Read(BinaryReader reader)
        {
            // dunno why this is a "double" replicated over the entire space.
            EstimatedInstallationDepth = reader.Read_DOUBLE(EDecimalFormat.Float);

            // Every double here is read with EDecimalFormat.Float, independent of the header's
            // DecimalFormat.
            MagneticCorrection = reader.Read_DOUBLE(EDecimalFormat.Float);

            LocalG = reader.Read_DOUBLE(EDecimalFormat.Float);

            // A single byte that is true only when it equals 1.
            UpsideDown = reader.Read_BYTE() == 1;

            // The remaining fields are variable-length, null-terminated UTF-16 strings, so each
            // one's position depends on all earlier strings.
            Latitude = reader.Read_NULL_TERMINATED_UNICODE();

            Longitude = reader.Read_NULL_TERMINATED_UNICODE();

            Altitude = reader.Read_NULL_TERMINATED_UNICODE();

            Responsible = reader.Read_NULL_TERMINATED_UNICODE();

            // The last field of the block. Any bytes after it are not read by this method.
            LocationName = reader.Read_NULL_TERMINATED_UNICODE();
        }
    }
}
