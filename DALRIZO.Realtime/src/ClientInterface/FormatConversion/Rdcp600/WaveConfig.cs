/*
 * Reads the wave section of an Rdcp600 stream, whose layout depends on the file version the caller
 * passes in. A flag byte and eight parameter ids come first. One more id follows only for versions
 * above 1. Two storage flags, a sample count and a water depth close the section.
 */
using System.IO;

namespace DALRIZO.Realtime.ClientInterface.FormatConversion.Rdcp600
{
    [System.CLSCompliant(false)]
    public class WaveConfig
    {
        public bool WaveAvailable { get; private set; }

        public ushort SignificantWaveHeightParamId { get; private set; }

        public ushort PeakWavePeriodParamId { get; private set; }

        public ushort MeanZeroCrossingParamId { get; private set; }

        public ushort MaxWaveHeightParamId { get; private set; }

        public ushort MeanWavePeriodParamId { get; private set; }

        public ushort EnergyWavePeriodParamId { get; private set; }

        public ushort SteepnessParamId { get; private set; }

        public ushort IrregularityParamId { get; private set; }

        public bool ArWavePeriodAvailable { get; private set; }

        public ushort ArWavePeriodParamId { get; private set; }

        public bool TimeSeriesStored { get; private set; }

        public bool SpectrumStored { get; private set; }

        public uint NumberOfSamplesInTimeseries { get; private set; }

        public uint AbsoluteWaterDepth { get; private set; }

        internal void Read(BinaryReader reader, ushort fileVersion)
        {
            // Only a byte of exactly 1 means available; the same rule holds for the two storage
            // flags below.
            this.WaveAvailable = reader.Read_BYTE() == 1;
            this.SignificantWaveHeightParamId = reader.Read_WORD();
            this.PeakWavePeriodParamId = reader.Read_WORD();
            this.MeanZeroCrossingParamId = reader.Read_WORD();
            this.MaxWaveHeightParamId = reader.Read_WORD();
            this.MeanWavePeriodParamId = reader.Read_WORD();
            this.EnergyWavePeriodParamId = reader.Read_WORD();
            this.SteepnessParamId = reader.Read_WORD();
            this.IrregularityParamId = reader.Read_WORD();
            // Versions 0 and 1 have no Ar period word, so ArWavePeriodParamId stays 0 and
            // ArWavePeriodAvailable stays false. Reading the word for them would shift every field
            // after it.
            if (fileVersion > 1)
            {
                this.ArWavePeriodParamId = reader.Read_WORD();
                // The stream has no separate flag for this id, so availability follows the overall
                // wave flag.
                this.ArWavePeriodAvailable = this.WaveAvailable;
            }

            this.TimeSeriesStored = reader.Read_BYTE() == 1;
            this.SpectrumStored = reader.Read_BYTE() == 1;
            // Both trailing values are read as DWORDs into uint properties.
            this.NumberOfSamplesInTimeseries = reader.Read_DWORD();
            this.AbsoluteWaterDepth = reader.Read_DWORD();
        }
    }
}
