namespace DALRIZO.Realtime.ClientInterface
{
    /// <summary>
    /// Interface for classes that must support a notation of deep copying. That means that an
    /// instance of the class can create a duplicate of itself. This duplicate will have the same
    /// values as the original instance. 
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface IDeepCloneable<out T>
    {
        /// <summary>
        /// Creates duplicate of the instance. 
        /// </summary>
        /// <returns>Duplicate of the instance.</returns>
        T DeepClone();
    }
}
