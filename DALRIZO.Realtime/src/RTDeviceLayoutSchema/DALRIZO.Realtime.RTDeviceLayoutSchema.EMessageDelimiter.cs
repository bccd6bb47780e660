/*
 * Three line-ending choices, CRLF 0, CR 1, LF 2; CRLF is the default.
 */
namespace DALRIZO.Realtime.RTDeviceLayoutSchema
{
  public enum EMessageDelimiter
  {
    CRLF,
    CR,
    LF
  }
}
