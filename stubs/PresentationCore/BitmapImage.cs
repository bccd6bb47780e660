// Stand-in for WPF's System.Windows.Media.Imaging.BitmapImage at run time under Mono (see the
// .csproj): 005's SensorReadings.SensorImage is of this type and nothing in the data layer draws it.
namespace System.Windows.Media.Imaging
{
    public class BitmapImage
    {
    }
}
