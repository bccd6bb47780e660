using System;
using System.Collections.Generic;

namespace DALRIZO.BinaryXmlFormat
{
	/// <summary>
	/// Log of a parse, and the progress through the parsed data (percent of its length).
	/// </summary>
	public class ParseLog
	{
		private readonly List<KeyValuePair<EParseLogEntry, string>> m_Entries = new List<KeyValuePair<EParseLogEntry, string>>();
		private readonly int m_Length;
		private readonly Action<int, string> m_ProgressChanged;
		private int m_LastPercentage = -1;

		internal ParseLog(int length, Action<int, string> progressChanged)
		{
			m_Length = length;
			m_ProgressChanged = progressChanged;
		}

		public IList<KeyValuePair<EParseLogEntry, string>> Entries { get { return m_Entries.AsReadOnly(); } }

		internal void Add(EParseLogEntry level, string message)
		{
			m_Entries.Add(new KeyValuePair<EParseLogEntry, string>(level, message));
		}

		/// <summary>
		/// Passes the percentage on only when it changes.
		/// </summary>
		internal void ReportProgress(string message, int offset)
		{
			int percentage = m_Length > 0 ? (int) ((long) offset * 100 / m_Length) : 100;
			if (percentage == m_LastPercentage) return;
			m_LastPercentage = percentage;
			if (m_ProgressChanged != null) m_ProgressChanged(percentage, message);
		}
	}
}
