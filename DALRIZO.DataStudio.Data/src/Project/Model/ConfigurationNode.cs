/*
 * A configuration node row; together with Configuration_id, NodeConfigId forms the key that
 * ImportSessionCache.ConfigurationNodes uses to find a node.
 */
namespace DALRIZO.DataStudio.Data.Project.Model
{
    public class ConfigurationNode
    {
        #region Columns

        public long Id { get; set; }

        public string NodeConfigId { get; set; }

        public string Description { get; set; }

        public string ProdName { get; set; }

        public string ProdNo { get; set; }

        public string SerialNo { get; set; }

        public long NodeTypeId { get; set; }

        public long Configuration_id { get; set; }

        #endregion
    }
}
