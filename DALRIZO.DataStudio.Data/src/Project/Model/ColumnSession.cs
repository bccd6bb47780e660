/*
 * Row types for the project database. ColumnSession maps only its [Column] members because of
 * ExplicitColumns, while SensorSessionsView has no attributes and maps each property by name from
 * a query result.
 */
using DALRIZO.DataStudio.DataAccess.PetaPoco;

namespace DALRIZO.DataStudio.Data.Project.Model
{
    [ExplicitColumns]
    public class ColumnSession
    {
        #region Properties (IDbModel)
        [Column]
        public long Id { get; set; }
        #endregion

        #region Columns

        [Column]
        public long ColumnIndex { get; set; }

        [Column]
        public long SurfaceReferred { get; set; }

        [Column]
        public double ColumnStart { get; set; }

        [Column]
        public long NumberOfCells { get; set; }

        [Column]
        public double CellSize { get; set; }

        [Column]
        public double CellOverlap { get; set; }

        [Column]
        public long ProfileSession_id { get; set; }

        #endregion

    }

    public class SensorSessionsView
    {
        #region Properties
        public long Id { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Nullable, so rows without a node type read as null rather than failing to map.
        /// </summary>
        public long? NodeTypeId { get; set; } 

        public string ProductNumber { get; set; }


        public string ProductName { get; set; }
        #endregion
    }
}
