/*
 * Holds fixed site values and their use flags, read in one pass from a BinaryReader. The layout is
 * seven 4-byte floats widened to double, a 4-byte unsigned speed of sound, then six 1-byte flags,
 * 38 bytes in all.
 */
using System;
using System.IO;

namespace DALRIZO.Realtime.ClientInterface.FormatConversion.Rdcp600 {
   [CLSCompliant(false)]
	public class SiteFixedParameterConfig {
		public double Heading { get; private set; }
		public double Pitch { get; private set; }
		public double Roll { get; private set; }
		public double AirPressure { get; private set; }
		public double Pressure { get; private set; }
		public double Temperature { get; private set; }
		public double Conductivity { get; private set; }
		public uint SpeedOfSound { get; private set; }
		public Boolean UseFixedCompass { get; private set; }
		public Boolean UseAirPressure { get; private set; }
		public Boolean UsePressure { get; private set; }
		public Boolean UseTemperature { get; private set; }
		public Boolean UseConductivity { get; private set; }
		public Boolean UseSpeedOfSound { get; private set; }

		/// <summary>
		/// Each value is taken from the current stream position, so reordering these reads shifts
		/// every later field. Each flag is true only when its byte equals 1, so any other nonzero
		/// byte reads as false.
		/// </summary>
		internal void Read(BinaryReader reader) {
			Heading = reader.Read_DOUBLE(EDecimalFormat.Float);
			Pitch = reader.Read_DOUBLE(EDecimalFormat.Float);
			Roll = reader.Read_DOUBLE(EDecimalFormat.Float);
			AirPressure = reader.Read_DOUBLE(EDecimalFormat.Float);
			Pressure = reader.Read_DOUBLE(EDecimalFormat.Float);
			Temperature = reader.Read_DOUBLE(EDecimalFormat.Float);
			Conductivity = reader.Read_DOUBLE(EDecimalFormat.Float);
			SpeedOfSound = reader.Read_DWORD();
			UseFixedCompass = (reader.Read_BYTE() == 1);
			UseAirPressure = (reader.Read_BYTE() == 1);
			UsePressure = (reader.Read_BYTE() == 1);
			UseTemperature = (reader.Read_BYTE() == 1);
			UseConductivity = (reader.Read_BYTE() == 1);
			UseSpeedOfSound = (reader.Read_BYTE() == 1);
		}
	}
}
