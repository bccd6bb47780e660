// Part of the stand-in for Prism 4, which is not served: the UI thread that Prism 4 raises
// CanExecuteChanged and UIThread event handlers on, the dispatcher of the running WPF application.
using System;
using System.Reflection;
using System.Windows.Threading;

namespace Microsoft.Practices.Prism
{
    internal static class UiThread
    {
        // System.Windows.Application (a DispatcherObject) is in PresentationFramework, which Mono
        // has not, so it is looked up by name: the tests under Mono load this stand-in without WPF.
        private static readonly PropertyInfo s_CurrentApplication = Type.GetType(
            "System.Windows.Application, PresentationFramework, Version=4.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35")?.GetProperty("Current");

        /// <summary>
        /// Runs the handler at once on the application's UI thread, or queues it there from any other
        /// thread. Without a running application (the tests under Mono) it runs on the calling thread.
        /// </summary>
        public static void Run(Action handler)
        {
            var application = (DispatcherObject)s_CurrentApplication?.GetValue(null, null);
            if (application == null || application.CheckAccess())
                handler();
            else
                application.Dispatcher.BeginInvoke(handler);
        }
    }
}
