/*
 * Appends timestamped lines to one log file, which the static constructor opens once and keeps
 * open afterwards.
 */
using System;
using System.IO;

namespace DALRIZO.DataStudio.Utilities
{
    public static class DebugLog
    {
        static readonly StreamWriter m_Logfile;
        
        static DebugLog()
        {
            m_Logfile = new StreamWriter(File.Open("c:\\log.txt", FileMode.Append));
            m_Logfile.AutoFlush = true;
            // Blank lines separate the output of each process run in the appended file.
            m_Logfile.WriteLine("\n\n");
        }

        public static void WriteLine(string message)
        {
            // The "o" format gives a round-trip ISO 8601 timestamp, followed by a tab and the
            // message.
            m_Logfile.WriteLine("{0}:\t{1}", DateTime.Now.ToString("o"), message);
        }
    }
}
