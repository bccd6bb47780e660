/*
 * Maps a profile output row. PopulateAndPersist resolves the status id and the profile session,
 * inserts the row, and then persists one ColumnOutput for each column of the profile.
 */
using DALRIZO.DataStudio.DataAccess.PetaPoco;
using DALRIZO.Realtime.RTOutSchema;

namespace DALRIZO.DataStudio.Data.Project.Model
{
    [ExplicitColumns]
    public class ProfileOutput
    {
        [Column]
        public long Id { get; set; }
        [Column]
        public long SensorOutput_id { get; set; }
        [Column]
        public long ProfileSession_id { get; set; }
        [Column]
        public long? StatusElement_id { get; set; }

        public void PopulateAndPersist(IImporterTarget repos, IImportSessionCache cache, SensorSession sensorSession, Profile profile)
        {
            Id = repos.GetNextId<ProfileOutput>();
            // The session cache turns the profile's status code into a status element id, which
            // may be null.
            StatusElement_id = cache.GetStatusId(profile.StatusCode);


            var profileSession = repos.GetProfileSession(cache, profile, sensorSession);
            ProfileSession_id = profileSession.Id;
            // The row is inserted first, and each ColumnOutput is then linked back to it through
            // this.Id.
            repos.Insert(this);

            foreach (var column in profile.Column)
            {
                var profileColumn = new ColumnOutput { ProfileOutput_id = this.Id };
                profileColumn.PopulateAndPersist(repos, cache, profileSession, column);
            }
        }
    }
}
