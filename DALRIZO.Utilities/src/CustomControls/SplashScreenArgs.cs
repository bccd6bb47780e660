using System.Drawing;
using System.Threading;

namespace DALRIZO.Utilities.CustomControls
{
    /// <summary>
    /// A text placed at a position on the splash screen.
    /// </summary>
    public class SplashScreenField
    {
        public SplashScreenField(int x, int y, string text)
        {
            XPosition = x;
            YPosition = y;
            Text = text;
        }

        public int XPosition { get; private set; }
        public int YPosition { get; private set; }
        public string Text { get; private set; }
    }

    /// <summary>
    /// What SplashScreen hands to the SplashScreenForm on the worker thread.
    /// </summary>
    internal class SplashScreenArgs
    {
        public EventWaitHandle SplashReadyForUpdates { get; set; }
        public Image Background { get; set; }
        public int StatusXPos { get; set; }
        public int StatusYPos { get; set; }
        public string StatusText { get; set; }
        public int VersionXPos { get; set; }
        public int VersionYPos { get; set; }
        public string VersionText { get; set; }
    }
}
