/*
 * An immutable outcome of a validation. Error stays null when the one-argument constructor is
 * used.
 */
namespace DALRIZO.Realtime.ClientInterface.Utilities
{
    using DALRIZO.Realtime.RTConfigSchema;
    using System.ComponentModel;

    [ImmutableObject(true)]
    public class ValidationResult
    {
        public bool Success { get; private set; }
        public string Error { get; private set; }

        public ValidationResult(bool success)
        {
            Success = success;
        }

        public ValidationResult(bool success, string error)
        {
            Success = success;
            Error = error;
        }
    }
}
