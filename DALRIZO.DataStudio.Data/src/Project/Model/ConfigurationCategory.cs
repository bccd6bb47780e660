/*
 * Maps a configuration category row whose columns are marked explicitly, and fills the row from an
 * imported ConfigCategory.
 */
using DALRIZO.DataStudio.Data.Project;
using DALRIZO.DataStudio.DataAccess.PetaPoco;
using DALRIZO.Realtime.RTConfigSchema;

namespace DALRIZO.DataStudio.Data.Project.Model
{
    [ExplicitColumns]
    public class ConfigurationCategory
    {
        [Column]
        public long Id { get; set; }
        [Column]
        public long CategoryId { get; set; }
        [Column]
        public string Description { get; set; }

        /// <summary>
        /// Takes a new Id from the repository before inserting, then copies the category's ID and
        /// description into the row.
        /// </summary>
        public void PopulateAndPersist(IImporterTarget repos, ConfigCategory configCategory)
        {
            Id = repos.GetNextId<ConfigurationCategory>();
            CategoryId = configCategory.ID;
            Description = configCategory.Descr;

            repos.Insert(this);
        }
    }
}
