// Stand-in for the single-instance sample's Microsoft.Shell.SingleInstance<TApplication>, which is
// not served: a named mutex marks the first instance, and a named pipe carries a later instance's
// command line to it.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using System.Windows;

namespace Microsoft.Shell
{
    public static class SingleInstance<TApplication> where TApplication : Application, ISingleInstanceApp
    {
        private static Mutex s_Mutex;

        /// <summary>
        /// True in the first instance, which then listens for later ones. A later instance sends its
        /// command line (args[0] is the program path) to the first and gets false.
        /// </summary>
        public static bool InitializeAsFirstInstance(string uniqueName)
        {
            var name = uniqueName + Environment.UserName;
            bool first;
            s_Mutex = new Mutex(true, name, out first);
            if (first)
                new Thread(() => Listen(name)) { IsBackground = true, Name = "SingleInstance" }.Start();
            else
                SignalFirstInstance(name, Environment.GetCommandLineArgs());
            return first;
        }

        public static void Cleanup()
        {
            if (s_Mutex == null)
                return;
            s_Mutex.ReleaseMutex();
            s_Mutex.Close();
            s_Mutex = null;
        }

        private static void SignalFirstInstance(string name, IEnumerable<string> args)
        {
            using (var client = new NamedPipeClientStream(".", name, PipeDirection.Out))
            {
                client.Connect(5000);
                using (var writer = new StreamWriter(client))
                {
                    foreach (var arg in args)
                        writer.WriteLine(arg);
                }
            }
        }

        private static void Listen(string name)
        {
            while (true)
            {
                var args = new List<string>();
                using (var server = new NamedPipeServerStream(name, PipeDirection.In, 1))
                {
                    server.WaitForConnection();
                    using (var reader = new StreamReader(server))
                    {
                        string line;
                        while ((line = reader.ReadLine()) != null)
                            args.Add(line);
                    }
                }

                // Delivered on the UI thread of the first instance.
                var application = Application.Current as TApplication;
                if (application != null)
                    application.Dispatcher.BeginInvoke(new Action(() => application.SignalExternalCommandLineArgs(args)));
            }
        }
    }
}
