using System;

namespace DALRIZO.DataStudio.Ribbon.Images
{
  public static class ImageUri
  {
    private const string Folder = "/DALRIZO.DataStudio;component/Images";

    /// <summary>
    /// Builds a relative URI, e.g. "48x48/Table2.png" gives
    /// "/DALRIZO.DataStudio;component/Images/48x48/Table2.png".
    /// </summary>
    public static Uri GetImageUri(string relativePath)
    {
      return new Uri(string.Format("{0}/{1}", Folder, relativePath), UriKind.Relative);
    } 
  }
}
