/*
 * Two content encodings; None is 0 and the default, Deflate is 1.
 */
namespace DALRIZO.Realtime.RTFileTransferSchema
{
  public enum EFtpFileContentCompression
  {
    None, 
    Deflate
  }
}
