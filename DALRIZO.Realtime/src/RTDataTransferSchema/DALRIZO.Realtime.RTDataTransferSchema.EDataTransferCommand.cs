/*
 * Command codes spaced by tens; 31 and 32 sit beside 30, whose name joins theirs.
 */
namespace DALRIZO.Realtime.RTDataTransferSchema
{
  public enum EDataTransferCommand
  {
    GetDataSessions = 10,
    GetDataSession = 20,
    GetSessionXmlDefinitionAndLookupTable = 30,
    GetSessionXmlDefinition = 31,
    GetSessionLookupTable = 32, 
    GetSessionMetadataRecord = 40,
    GetSessionRecord = 50,
    GetSessionRecords=60
  }
}
