/*
 * Saves one column of a profile output: it takes the next id, resolves the status and column
 * session through the cache and target, inserts itself, then saves one Point parameter value for
 * every point of every cell in the column.
 */
using System.Globalization;
using DALRIZO.DataStudio.DataAccess.PetaPoco;

namespace DALRIZO.DataStudio.Data.Project.Model
{
    /// <summary>
    /// A single column of a profile output.
    /// </summary>
    [ExplicitColumns]
    public class ColumnOutput
    {
        [Column]
        public long Id { get; set; }

        [Column]
        public long ColumnSession_id { get; set; }

        [Column]
        public long ProfileOutput_id { get; set; }

        [Column]
        public long? StatusElement_id { get; set; }

        public void PopulateAndPersist(IImporterTarget repos,
                                       IImportSessionCache cache,
                                       ProfileSession profileSession,
                                       Realtime.RTOutSchema.Column column)
        {
            // Id and ColumnSession_id must be set before the insert, and Id is also the foreign
            // key given to each child value.
            Id = repos.GetNextId<ColumnOutput>();
            StatusElement_id = cache.GetStatusId(column.StatusCode);

            var columnSession = repos.GetColumnSession(cache, column, profileSession);
            ColumnSession_id = columnSession.Id;

            repos.Insert(this);

            for (int j = 0; j < column.Cell.Count; j++)
            {
                var cell = column.Cell[j];

                foreach (Realtime.RTOutSchema.Parameter point in cell.Point)
                {
                    // Uses the invariant culture, so "1.5" parses the same everywhere; a value
                    // that is not a number throws, and the base importer's catch ends the import.
                    var value = double.Parse(point.Value, NumberStyles.Float, CultureInfo.InvariantCulture);

                    var parameterValue = new CellParameterValue
                    {
                        ColumnOutput_id = Id
                    };

                    // The cell index j is passed last, so every point from the same cell gets the
                    // same index.
                    parameterValue.PopulateAndPersist(
                        repos,
                        cache,
                        columnSession,
                        point,
                        EParameterType.Point,
                        value,
                        null,
                        j);
                }
            }
        }
    }
}
