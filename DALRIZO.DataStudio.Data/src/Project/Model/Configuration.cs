/*
 * Configuration row; with ExplicitColumns only the [Column] properties map, and Time is forced to
 * UTC.
 */
using System;
using DALRIZO.DataStudio.DataAccess.PetaPoco;

namespace DALRIZO.DataStudio.Data.Project.Model
{
    [ExplicitColumns]
    public class Configuration
    {
        [Column]
        public Int64 Id { get; set; }

        [Column(ForceToUtc = true)]
        public DateTime Time { get; set; }

        [Column]
        public String ConfigurationId { get; set; }
    }
}
