/*
 * Profile session row, identified by parameter id and description and linked to a sensor session.
 */
using System;
using DALRIZO.DataStudio.DataAccess.PetaPoco;

namespace DALRIZO.DataStudio.Data.Project.Model
{
    [ExplicitColumns]
    public class ProfileSession
    {
        [Column]
        public Int64 Id { get; set; }

        [Column]
        public String ParameterId { get; set; }

        [Column]
        public String Description { get; set; }

        [Column]
        public Int64 SensorSession_id { get; set; }
    }
}
