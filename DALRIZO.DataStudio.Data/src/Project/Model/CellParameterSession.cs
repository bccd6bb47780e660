using DALRIZO.DataStudio.DataAccess.PetaPoco;

namespace DALRIZO.DataStudio.Data.Project.Model
{
    /// <summary>
    /// Parameter defination that describes a property of a ColumnSession, ie this is a property definition that
    /// can be applied to one or many a ColumnOutput objects stored in a UpholeSession.
    /// </summary>
    [ExplicitColumns]
    public class CellParameterSession
    {
        /// <summary>
        /// Maps a parameter definition that belongs to one ColumnSession through ColumnSession_id.
        /// </summary>
        [Column]
        public long Id { get; set; }

        [Column]
        public string ParameterId { get; set; }

        [Column]
        public string Description { get; set; }

        [Column]
        public string DataType { get; set; }

        [Column]
        public string Format { get; set; }

        [Column]
        public string Unit { get; set; }

        [Column]
        public double? RangeMin { get; set; }

        [Column]
        public double? RangeMax { get; set; }

        [Column]
        public long ColumnSession_id { get; set; }
    }
}
