// Stand-in for BitFactory.Logging's RollingFileLogger, which is not served: only the members the
// code calls. It writes the log files for real.
using System;
using System.IO;

namespace BitFactory.Logging
{
    /// <summary>
    /// Appends each entry, formatted by the Formatter, as a line to the file chosen by its strategy.
    /// </summary>
    public class RollingFileLogger : Logger
    {
        private readonly RollOverSizeStrategy m_Strategy;
        private readonly object m_Lock = new object();

        public RollingFileLogger(RollOverSizeStrategy strategy)
        {
            m_Strategy = strategy;
        }

        protected override bool WriteEntry(LogEntry entry)
        {
            var text = Formatter.Format(entry) + Environment.NewLine;
            lock (m_Lock)
            {
                var file = m_Strategy.GetFileName(text.Length);
                var folder = Path.GetDirectoryName(file);
                if (!string.IsNullOrEmpty(folder))
                    Directory.CreateDirectory(folder);
                File.AppendAllText(file, text);
            }
            return true;
        }

        /// <summary>
        /// The file mask holds "{0}", filled with a number from 1 up; a file that would grow past
        /// maxSize rolls over to the next number.
        /// </summary>
        public class RollOverSizeStrategy
        {
            private readonly string m_FileMask;
            private readonly long m_MaxSize;
            private int m_Index;

            public RollOverSizeStrategy(string fileMask, long maxSize)
            {
                m_FileMask = fileMask;
                m_MaxSize = maxSize;
            }

            /// <summary>
            /// The file the next entry of the given length goes to.
            /// </summary>
            public string GetFileName(long entryLength)
            {
                if (m_Index == 0)
                {
                    m_Index = 1;
                    while (File.Exists(string.Format(m_FileMask, m_Index + 1)))
                        m_Index++;
                }
                var file = new FileInfo(string.Format(m_FileMask, m_Index));
                if (file.Exists && file.Length > 0 && file.Length + entryLength > m_MaxSize)
                    m_Index++;
                return string.Format(m_FileMask, m_Index);
            }
        }
    }
}
