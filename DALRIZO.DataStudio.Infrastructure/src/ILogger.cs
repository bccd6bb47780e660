/*
 * Logging contract with four severity levels, each taking a message and params arguments.
 */
namespace DALRIZO.DataStudio.Infrastructure
{
    public interface ILogger
    {
        void Debug(string message, params object[] args);

        void Info(string message, params object[] args);

        void Warning(string message, params object[] args);

        void Error(string message, params object[] args);
    }
}
