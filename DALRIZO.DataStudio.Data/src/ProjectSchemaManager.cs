/*
 * Creates and upgrades project database schemas from SQL scripts embedded in this assembly.
 * UpgradeSchema reads the stored version and runs each step script in order from that version up
 * to version 2.
 */
using System.Reflection;
using DALRIZO.DataStudio.DataAccess.Repository;
using DALRIZO.DataStudio.Utilities.Extensions;

namespace DALRIZO.DataStudio.Data
{
    public static class ProjectSchemaManager
    {
        public static readonly long CurrentProjectVersion = 2L;

        public static void InstallSchema(string path)
        {
            var assembly = Assembly.GetAssembly(typeof(ProjectSchemaManager));

            var sql = assembly.GetEmbeddedResourceText("DALRIZO.DataStudio.Data.Project.Model.Sql.DBSchema.sql");

            Repository.ExecuteNonQuery(path, sql);
        }
        /// <summary>
        /// Steps run in sequence and are not exclusive: version 0 runs 0to1 then 1to2, version 1
        /// runs only 1to2, and version 2 or above runs none.
        /// </summary>
        public static void UpgradeSchema(string path)
        {
            int current;

            // can't parse it up, bail
            if (!int.TryParse(GetProjectVersion(path), out current))
            {
                return;
            }

            // from verion 0 to version 1
            if (current < 1)
            {
                Repository.ExecuteNonQuery(path, GetUpgradeScript(0, 1));
            }

            // from verion 1 to version 2
            if (current < 2)
            {
                Repository.ExecuteNonQuery(path, GetUpgradeScript(1, 2));
            }
        }

        private static string GetProjectVersion(string path)
        {
            var version = Repository.ExecuteScalarCommand(path, "SELECT ProjectVersion.DatabaseVersion FROM ProjectVersion");

            // We didn't find any version?
            if (version == null)
            {
                return string.Empty;
            }

            return version.ToString();
        }

        #region Private static

        private static string GetUpgradeScript(int from, int to)
        {
            var assembly = Assembly.GetAssembly(typeof(ProjectSchemaManager));
            // Builds the resource name from the two versions, e.g. 1 and 2 give
            // ...Upgrade.1to2.sql.
            return assembly.GetEmbeddedResourceText(string.Format("DALRIZO.DataStudio.Data.Project.Model.Sql.Upgrade.{0}to{1}.sql", from, to));
        }

        #endregion
    }
}
