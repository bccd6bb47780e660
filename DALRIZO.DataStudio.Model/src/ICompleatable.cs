using System.Threading.Tasks;

namespace DALRIZO.DataStudio.Model {
    /// <summary>
    /// Indicates that an object has are asynchronous completition state, 
    /// </summary>
    public interface ICompleatable {
        Task Completed { get; }
    }

    /// <summary>
    /// The typed form; ParameterSeriesBase.Completed exposes Task&lt;ParameterValues&gt; in this
    /// shape.
    /// </summary>
    public interface ICompleatable<T> {
        Task<T> Completed { get; }
    }
}
