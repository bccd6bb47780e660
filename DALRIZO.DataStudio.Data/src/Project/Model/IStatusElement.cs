/*
 * Read-only view of a status: id, code, level and description.
 */
using DALRIZO.Realtime.RTOutSchema;

namespace DALRIZO.DataStudio.Data.Project.Model
{
    public interface IStatusElement
    {
        long Id { get; }
        long Code { get; }
        long Level { get; }        
        string Description { get; }
    }
}
