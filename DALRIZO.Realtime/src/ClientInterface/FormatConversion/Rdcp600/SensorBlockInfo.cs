/*
 * A value type holding a sensor's serial number, description and type strings.
 */
namespace DALRIZO.Realtime.ClientInterface.FormatConversion.Rdcp600
{
    internal struct SensorBlockInfo
    {
        public string SerialNumber { get; set; }
        public string Description { get; set; }
        public string Type { get; set; }
    }
}
