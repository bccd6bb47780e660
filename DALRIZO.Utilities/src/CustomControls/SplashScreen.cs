using System;
using System.Drawing;
using System.Threading;
using System.ComponentModel;
using System.Windows.Forms;

namespace DALRIZO.Utilities.CustomControls
{
    /// <summary>
    /// The SplashScreen class provides support for static (non-animated)
    /// splash screens in .NET forms applications. It supports a simple
    /// startup image forms and a text overlay that changes as the program
    /// executes.
    /// </summary>
    public class SplashScreen
#pragma warning disable CA1063 // Implement IDisposable Correctly
        : IDisposable
#pragma warning restore CA1063 // Implement IDisposable Correctly
    {
        SplashScreenForm m_SplashScreenForm;
        BackgroundWorker m_BackgroundWorker;
        bool m_Disposed;

        /// <summary>
        /// A ManualResetEvent, so once signalled it stays signalled for every waiting UpdateStatus
        /// call until Hide resets it.
        /// </summary>
        internal EventWaitHandle SplashReadyForUpdatesHandle { get; private set; }

        /// <summary>
        /// Standard Dispose method required to remove unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Standard Dispose patterns.
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(bool disposing)
        {
            if (!m_Disposed)
            {
                if (disposing)
                {
                    if (m_BackgroundWorker != null)
                    {
                        m_BackgroundWorker.DoWork -= BackgroundWorkerDoWork;
                        m_BackgroundWorker.Dispose();
                        m_BackgroundWorker = null;
                    }

                    if (SplashReadyForUpdatesHandle != null)
                    {
                        SplashReadyForUpdatesHandle.Close();
                        SplashReadyForUpdatesHandle = null;
                    }

                    if (m_SplashScreenForm != null)
                    {
                        m_SplashScreenForm.Dispose();
                        m_SplashScreenForm = null;
                    }
                }
            }
            // Set on both paths, so after a finalizer run, a later Dispose does nothing.
            m_Disposed = true;
        }

        /// <summary>
        /// Standard destructor method.
        /// </summary>
        ~SplashScreen()
        {
            // Passes false so the finalizer never touches the worker, handle or form.
            Dispose(false);
        }

        /// <summary>
        /// Shows the splash screen.
        /// </summary>
        /// <param name="background">The background image</param>
        /// <param name="statusXPos">The X co-ordinate of the status bar</param>
        /// <param name="statusYPos">Tthe Y co-ordinate of the status bar</param>
        /// <param name="statusText">The text that will be displayed in the status bar</param>
        public void Show(Image background, int statusXPos, int statusYPos, string statusText)
        {
            // No version text is drawn from this overload.
            Show(background, new SplashScreenField(statusXPos, statusYPos, statusText), null);
        }

        /// <summary>
        /// Shows the splash screen.
        /// </summary>
        public void Show(Image background, SplashScreenField statusText, SplashScreenField versionText)
        {
            // Only one splash can run at a time; a worker that has finished may be replaced.
            if (m_BackgroundWorker != null && m_BackgroundWorker.IsBusy)
                throw new InvalidOperationException("The splash screen is already showing.");

            m_BackgroundWorker = new BackgroundWorker();
            m_BackgroundWorker.DoWork += BackgroundWorkerDoWork;
            // Starts unsignalled and is handed to the form through the args; UpdateStatus blocks
            // on it.
            SplashReadyForUpdatesHandle = new ManualResetEvent(false);

            SplashScreenArgs args = new SplashScreenArgs { SplashReadyForUpdates = SplashReadyForUpdatesHandle, Background = background };

            if (statusText != null)
            {
                args.StatusXPos = statusText.XPosition;
                args.StatusYPos = statusText.YPosition;
                args.StatusText = statusText.Text;
            }

            if (versionText != null)
            {
                args.VersionXPos = versionText.XPosition;
                args.VersionYPos = versionText.YPosition;
                args.VersionText = versionText.Text;
            }

            // Both fields are optional; when one is null its position and text are left unset in
            // the args.
            m_BackgroundWorker.RunWorkerAsync(args);
        }

        /// <summary>
        /// Updates the status text of the splash screen.
        /// </summary>
        /// <param name="message">The new message.</param>
        public void UpdateStatus(string message)
        {
            //Check to make sure the splash screen is ready before attempting to update
            //Either it has been fully initialised (which means we are ready to call meathods on it)
            //or we have waited 2 seconds for the object to be instatiated
            if (SplashReadyForUpdatesHandle == null || !SplashReadyForUpdatesHandle.WaitOne(2000))
            {
                // The message is dropped if Show was never called or the handle is not signalled
                // within 2000 ms.
                return;
            }

            m_SplashScreenForm.UpdateStatus(message);
        }

        /// <summary>
        /// Hides the splash screen.
        /// </summary>
        public void Hide(Form formToReceiveFocus)
        {
            // The form is assigned on the worker thread, so a Hide that runs before then waits
            // for it to become ready first.
            if (m_SplashScreenForm == null && SplashReadyForUpdatesHandle != null)
                SplashReadyForUpdatesHandle.WaitOne(2000);

            if (m_SplashScreenForm == null)
                return;

            //Make sure that if the splash screen is still initialising that it waits for initilisation to complete unless it is the main thread being blocked
            SplashReadyForUpdatesHandle.Reset();
            try
            {
                if (m_SplashScreenForm.InvokeRequired)
                {
                    // Re-enters Hide on the splash thread, where InvokeRequired is false and
                    // CloseSplash runs.
                    m_SplashScreenForm.Invoke((Action<Form>)Hide, formToReceiveFocus);
                }
                else
                {
                    m_SplashScreenForm.CloseSplash(formToReceiveFocus);
                }
            }
            //If we attempt to hide after disposing just ignore it, because there is nothing to hide
            catch (ObjectDisposedException) { }
        }

        /// <summary>
        /// Runs the splash screen in a separate thread.
        /// </summary>
        private void BackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            m_SplashScreenForm = new SplashScreenForm((SplashScreenArgs)e.Argument);
            // Runs a message loop on the worker thread, so DoWork and IsBusy last until the form
            // closes.
            Application.Run(m_SplashScreenForm);
        }
    }
}
