/*
 * Holds one column's cell layout, which is either read from a binary stream or set to fixed
 * surface-cell defaults.
 */
using System;
using System.IO;

namespace DALRIZO.Realtime.ClientInterface.FormatConversion.Rdcp600
{
    [CLSCompliant(false)]
    public class ColumnParameters
    {
        public bool IsSurfaceCell { get; private set; }
        public ushort InitialParamId { get; private set; }
        public bool SurfaceReferred { get; private set; }
        public double DistanceToColumn { get; private set; }
        public double CellSize { get; private set; }
        public ushort CellCount { get; private set; }
        public double CellOverlap { get; private set; }

        /// <summary>
        /// Reads fields in stream order: word, byte, float, float, word, float. Reordering them
        /// would shift every later field. The caller passes isSurfaceCell because it is not stored
        /// in the stream.
        /// </summary>
        internal void Read(BinaryReader reader, bool isSurfaceCell)
        {
            this.IsSurfaceCell = isSurfaceCell;
            this.InitialParamId = reader.Read_WORD();
            // Only byte value 1 gives true, and any other value gives false.
            this.SurfaceReferred = reader.Read_BYTE() == 1;
            this.DistanceToColumn = reader.Read_DOUBLE(EDecimalFormat.Float);
            this.CellSize = reader.Read_DOUBLE(EDecimalFormat.Float);
            this.CellCount = reader.Read_WORD();
            this.CellOverlap = reader.Read_DOUBLE(EDecimalFormat.Float);
        }

        /// <summary>
        /// InitialParamId is left untouched here.
        /// </summary>
        internal void SetToDefaultSurfaceCell()
        {
            this.SurfaceReferred = true;
            this.IsSurfaceCell = true;
            this.CellSize = 2;
            this.DistanceToColumn = -1;
            this.CellCount = 1;
            this.CellOverlap = 0;
        }
    }
}
