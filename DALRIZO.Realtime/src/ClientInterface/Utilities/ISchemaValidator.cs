/*
 * Internal contract: Test takes any object and reports the outcome as a ValidationResult.
 */
namespace DALRIZO.Realtime.ClientInterface.Utilities
{
  internal interface ISchemaValidator
  {
    ValidationResult Test (object value);
  }
}
