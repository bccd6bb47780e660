/*
 * Command codes grouped by tens: 1x listing, 2x file content, 3x directory and entry changes.
 */
namespace DALRIZO.Realtime.RTFileTransferSchema
{
  public enum EFtpCommand
  {
    GetFiles=10,
    GetFileInfo = 11,

    GetFile = 20,

    SetFile = 21, 
    AppendFile=22,
    
    CreateDirectory=30,
    Delete=31,
    Move=32
  }
}
