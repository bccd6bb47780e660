/*
 * Runs the WPF application as a single instance: Main starts the first process and sends the
 * command line of any later launch to the running one, which can open a project given after
 * "-project". OnStartup shows a splash screen, hooks global exception handlers, sets the Nevron
 * license and attaches a close guard to the main window. The guard first unloads an open project
 * and cancels the close, so the exit question only appears when no project is loaded.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows;

using DALRIZO.DataStudio.Data;
using DALRIZO.DataStudio.Infrastructure;
using DALRIZO.DataStudio.Ribbon.Logging;
using DALRIZO.DataStudio.Ribbon.ViewModels;
using DALRIZO.Utilities;

using Caliburn.Micro;

using Microsoft.Shell;

using BitFactory.Logging;

using Nevron;

namespace DALRIZO.DataStudio.Ribbon
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application, ISingleInstanceApp
    {
        private const string Unique = "_DALRIZO_DataStudio_";

        [STAThread]
        public static void Main()
        {
            // Only the first process gets true here; a later launch passes its arguments to the
            // running instance through SignalExternalCommandLineArgs and then ends without
            // creating an App.
            if (SingleInstance<App>.InitializeAsFirstInstance(Unique))
            {
                var application = new App();

                application.InitializeComponent();
                application.Run();

                // Allow single instance code to perform cleanup operations
                SingleInstance<App>.Cleanup();
            }
        }

        #region ISingleInstanceApp Members

        /// <summary>
        /// Called in the running instance with the second launch's arguments, so a project file
        /// opened a second time goes into the existing window.
        /// </summary>
        public bool SignalExternalCommandLineArgs(IList<string> args)
        {
            // handle command line arguments of second instance
            OpenProjectFromCommandLineArgs(args);

            return true;
        }

        #endregion ISingleInstanceApp Members

        protected override void OnStartup(StartupEventArgs e)
        {
            var splash = new SplashScreen("Images/Jaltelio/SplashScreen.jpg");
            splash.Show(false, false);

            var settings = IoC.Get<DataStudioSettings>();

            // The handlers are left off under a debugger so that unhandled exceptions stop in the
            // debugger instead of being handled here.
            if (!Debugger.IsAttached)
            {
                var exceptionHandler = IoC.Get<IExceptionHandler>();
                DispatcherUnhandledException += exceptionHandler.OnDispatcherUnhandledException;
                AppDomain.CurrentDomain.UnhandledException += exceptionHandler.OnAppDomainUnhandledException;
            }

            try
            {
                // base.OnStartup raises the Startup event, which is where the main window gets
                // created; a failure there is logged and the process exits with code 1.
                base.OnStartup(e);
            }
            catch (Exception ex)
            {
                var logger = IoC.Get<ILogger>();
                logger.Error("OnStartup error/n {0}", ex.Format());
                Environment.Exit(1);
            }

            SetNevronLicense();
            ShutdownMode = ShutdownMode.OnMainWindowClose;
            // MainWindow is checked for null because it only exists if the startup handlers
            // created one.
            if (MainWindow != null) MainWindow.Closing += ShellClosing;

            // The splash fades out over 500 ms once startup is done.
            splash.Close(TimeSpan.FromMilliseconds(500));
        }

        /// <summary>
        /// Builds one log entry listing the loaded assemblies by name and version, sorted by full
        /// name.
        /// </summary>
        private static void WriteLoadedAssembliesToLog()
        {
            var logger = IoC.Get<ILogger>();
            var builder = new StringBuilder("Loaded assembiles:");
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies().OrderBy(val => val.FullName))
            {
                try
                {
                    // Reading CodeBase throws NotSupportedException for some assemblies, such as
                    // dynamic ones; the empty catch keeps those assemblies in the list instead of
                    // stopping the loop.
                    if (assembly.CodeBase.EndsWith("System.dll", StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                }
                catch (NotSupportedException)
                {
                }

                builder.AppendFormat("\n{0}\t{1}", assembly.GetName().Name, assembly.GetName().Version);
            }

            logger.Info(builder.ToString());
        }

        private void PreLoadAssemblies(object state)
        {
        }

        private static void OpenProjectFromCommandLineArgs(IList<string> args)
        {
            // Acts only when "-project" is not the first argument and at least one argument
            // follows it.
            var index = args.IndexOf("-project");
            if (index > 0 && args.Count > index + 1)
            {
                // Joins every argument after "-project" with single spaces, so a path split by the
                // shell comes back together: ["app", "-project", "My", "Data.dsp"] gives "My
                // Data.dsp".
                var projectFile = args.Where((_, i) => i > index).Aggregate((tot, cur) => string.Format("{0} {1}", tot, cur));
                var shellViewModel = ((ShellViewModel)Application.Current.MainWindow.DataContext);
                shellViewModel.OpenExistingProject(projectFile);
            }
        }

        private static void ShellClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var shellViewModel = Application.Current.MainWindow.DataContext as ShellViewModel;

            // With a project loaded, the first close request only closes the project and keeps the
            // window open; the user has to close again to get the exit question.
            if (shellViewModel != null && shellViewModel.IsProjectLoaded)
            {
                shellViewModel.CloseProject();
                e.Cancel = true;
                return;
            }

            var messageBoxResult =
                MessageBox.Show("Do you really want exit?", "Are you sure?",
                                MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);

            if (messageBoxResult == MessageBoxResult.No)
            {
                e.Cancel = true;
            }
        }

        private static void SetNevronLicense()
        {
            var license = new NLicense(new List<NLicenseKey>
            {
                new NLicenseKey("NEVRON-LICENSE-KEY-1"),
                new NLicenseKey("NEVRON-LICENSE-KEY-2"),

            });

            NLicenseManager.Instance.SetLicense(license);
            // Locks the license after it is set, so later calls cannot replace it.
            NLicenseManager.Instance.LockLicense = true;
        }
    }
}
