/*
 * Progress report made of a message and an optional percentage.
 */
namespace DALRIZO.DataStudio.Data
{
    public interface IDataProgress
    {
        string Message { get; }
        double? Percent { get; }
    }
}
