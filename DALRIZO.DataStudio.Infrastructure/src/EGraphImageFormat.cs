/*
 * Image format choices; GraphImageFormatExtentions turns each into a save-dialog filter.
 */
namespace DALRIZO.DataStudio.Infrastructure
{
    public enum EGraphImageFormat
    {
        Png,
        Bmp,
        Jpg,
        Tiff,
        Gif,
        Flash,
        Pdf,
        Xaml
    }
}
