using System.Windows.Media.Imaging;

namespace DALRIZO.DataStudio.Data.SensorParameter
{
    /// <summary>
    /// Sensor icons for the sensor tree. The repository holds no sensor images, so no node type
    /// has an icon and the tree shows none.
    /// </summary>
    public static class SensorResource
    {
        public static BitmapImage GetSensorIcon32X32(int nodeTypeId, string productNumber, string productName, bool isSystemParameter)
        {
            return null;
        }
    }
}
