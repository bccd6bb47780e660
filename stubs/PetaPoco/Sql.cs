// Stand-in for PetaPoco's Sql and Page<T> (embedded copy, renamed namespace), which is not served: empty types,
// only so that the uncalled Repository.PagedQuery compiles.
namespace DALRIZO.DataStudio.DataAccess.PetaPoco
{
    /// <summary>
    /// A SQL text with its arguments.
    /// </summary>
    public class Sql
    {
    }

    /// <summary>
    /// One page of a query result.
    /// </summary>
    public class Page<T>
    {
    }
}
