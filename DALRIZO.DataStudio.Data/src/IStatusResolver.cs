/*
 * Resolves a stored status id to its status element.
 */
using DALRIZO.DataStudio.Data.Project.Model;

namespace DALRIZO.DataStudio.Data
{
    public interface IStatusResolver
    {
        IStatusElement GetStatusElement(long statusId);
    }
}
