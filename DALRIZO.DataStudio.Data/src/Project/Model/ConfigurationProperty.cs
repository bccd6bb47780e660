/*
 * Maps a configuration property row and fills it from a realtime configuration Property.
 * PopulateAndPersist copies the source fields, takes a new id from the importer target, inserts
 * the row, and then stores its values against that id.
 */
using DALRIZO.DataStudio.DataAccess.PetaPoco;
using DALRIZO.Realtime;

namespace DALRIZO.DataStudio.Data.Project.Model
{
    [ExplicitColumns]
    public class ConfigurationProperty
    {
        #region Columns

        [Column]
        public long Id { get; set; }

        [Column]
        public long PropertyId { get; set; }

        [Column]
        public string Description { get; set; }

        [Column]
        public string DataType { get; set; }

        [Column]
        public string Format { get; set; }

        [Column]
        public string Unit { get; set; }

        [Column]
        public string RangeMin { get; set; }

        [Column]
        public string RangeMax { get; set; }

        [Column]
        public long ConfigurationCategory_id { get; set; }

        [Column]
        public long ConfigurationPropertyCategory_id { get; set; }

        [Column]
        public long ConfigurationNode_id { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// The three foreign-key ids are not set here, so the caller sets them before the call,
        /// because the row is inserted inside it.
        /// </summary>
        public void PopulateAndPersist(IImporterTarget repos, Realtime.RTConfigSchema.Property property, bool multipleInstance)
        {
            Id = repos.GetNextId<ConfigurationProperty>();

            PropertyId = property.ID;

            Description = property.Descr;

            DataType = property.Type;

            Format = property.Format;

            RangeMin = property.Min;

            RangeMax = property.Max;

            Unit = property.Unit;

            repos.Insert(this);

            // With several instances, one value row is added per instance, keyed by its Index.
            // Otherwise a single value goes in at index 0, and none is added when Value is empty
            // or null.
            if (multipleInstance && property.Instance != null)
            {
                foreach (var instance in property.Instance)
                {
                    repos.AddConfigurationPropertyValue(Id, instance.Index, property.Value);
                }
            }
            else if (!string.IsNullOrEmpty(property.Value))
            {
                repos.AddConfigurationPropertyValue(Id, 0, property.Value);
            }
        }

        #endregion
    }
}
