/*
 * Holds a parse outcome, a success flag and its log, whose properties only code in the same
 * assembly can set.
 */
using System;

namespace DALRIZO.BinaryXmlFormat
{
    public class ParseResult
    {
        public bool Success
        {
            get;
            internal set;
        }
        public ParseLog ParseLog
        {
            get;
            internal set;
        }
        public Exception Error
        {
            get;
            internal set;
        }

        /// <summary>
        /// Error is left null here until assembly code assigns it.
        /// </summary>
        internal ParseResult(bool success, ParseLog log)
        {
            this.Success = success;
            this.ParseLog = log;
        }
    }
}
