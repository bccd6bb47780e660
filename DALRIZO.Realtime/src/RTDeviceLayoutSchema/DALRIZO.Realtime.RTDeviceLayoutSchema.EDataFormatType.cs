/*
 * Explicit codes, None 0, PreDefined 1, Custom 2; None is the default value.
 */
namespace DALRIZO.Realtime.RTDeviceLayoutSchema
{
  public enum EDataFormatType
  {
    None = 0,
    PreDefined = 1,
    Custom = 2
  }
}
