/*
 * Code-behind for an about window that moves when dragged with the left mouse button and hands its
 * hyperlinks to a new process instead of navigating inside the window.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using System.Windows.Navigation;

namespace DALRIZO.DataStudio.Ribbon.Views
{
    public partial class AboutView : Window
    {

        public const string ViewName = "AboutView";

        public AboutView()
        {
            this.InitializeComponent();
        }

        private void WindowMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        private void HyperlinkNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Starts a process from the link's full URI string.
            Process.Start(e.Uri.ToString());
        }

    }
}
