/*
 * Explicit status codes 0 to 3; Undefined is 0, so an unset status reads Undefined.
 */
namespace DALRIZO.Realtime.ClientInterface.FormatConversion.Rdcp600
{
  public enum EParameterStatus
  {
    Undefined=0,
    Ok=1,
    Corrupted=2,
    OutOfRange=3
  }
}
