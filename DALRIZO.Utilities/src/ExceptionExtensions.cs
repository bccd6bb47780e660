/*
 * Turns exceptions and stack traces into readable text reports. Format(Exception) first writes
 * machine and identity details from GetAdditionalInfo. It then walks the exception and each
 * InnerException in turn, writing the type, every readable public property, any Data entries and
 * the stack trace. Each nested level gets one more tab of indent. FormatAsHtml HTML-encodes that
 * same report inside a pre element, so tabs and line breaks survive. Format(StackTrace) works on
 * its own and renders one "at Type.Method(params)" line per frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Security.Principal;
using System.Text;
using System.Threading;

using DALRIZO.Utilities;

namespace DALRIZO.Utilities
{
    public static class ExceptionExtensions
    {
        #region [ Methods ]

        public static string FormatAsHtml(this Exception exception)
        {
            string message = Format(exception);
            // Encoding stops characters such as < in exception messages from being read as markup.
            return String.Format("<pre>{0}</pre>", System.Net.WebUtility.HtmlEncode(message));
        }

        public static string Format(this Exception exception)
        {
            // Add some environment information in the start.
            IEnumerable<KeyValuePair<string, string>> additionalInfo = GetAdditionalInfo();

            StringBuilder sb = new StringBuilder();

            foreach (KeyValuePair<string, string> pair in additionalInfo)
                sb.AppendFormat("{0}: {1}{2}", pair.Key, pair.Value, Environment.NewLine);

            // The environment lines are written before this check, so a null exception still
            // yields them, followed by this note.
            if (exception == null)
            {
                sb.AppendFormat("No Exception object has been provided.{0}{0}", Environment.NewLine);
                return sb.ToString();
            }

            string ident = String.Empty;
            // The first pass always has a non-null exception, so the loop tests only after moving
            // to the inner exception. For example, an exception with one inner exception is
            // written at indent "" and its inner exception at "\t".
            do
            {
                // Append the type.
                sb.AppendFormat("{0}Exception Type: {1}{2}", ident, exception.GetType().FullName, Environment.NewLine);

                // Append all exception specific properties comparing type.
                PropertyInfo[] infos = exception.GetType().GetProperties();
                foreach (PropertyInfo info in infos)
                {
                    try
                    {
                        object val = info.GetValue(exception, null);
                        // InnerException is left out because the loop itself visits it. StackTrace
                        // is left out because the block below writes it with re-indented lines.
                        if (info.Name != "InnerException" && info.Name != "StackTrace")
                        {
                            if (val == null)
                            {
                                sb.AppendFormat("{0}{1}: {2}{3}", ident, info.Name, "NULL", Environment.NewLine);

                            }
                            else if (info.Name == "Data")
                            {
                                // Data is read as an IDictionary. An empty dictionary writes
                                // nothing, and each entry is indented three spaces past the
                                // current level.
                                IDictionary data = (IDictionary)val;
                                if (data.Count > 0)
                                {
                                    sb.AppendFormat("{0}Additional Information:{1}", ident, Environment.NewLine);

                                    foreach (DictionaryEntry entry in data)
                                        sb.AppendFormat("{0}   {1}: {2}{3}", ident, entry.Key, entry.Value, Environment.NewLine);
                                }
                            }
                            else
                                sb.AppendFormat("{0}{1}: {2}{3}", ident, info.Name, val, Environment.NewLine);
                        }
                    }
                    catch
                    {
                        // When a property getter throws, its line gets this placeholder, and the
                        // rest of the properties are still written.
                        sb.AppendFormat("{0}{1}: {2}{3}", ident, info.Name, "[Error when reading data]", Environment.NewLine);
                    }
                }

                #region Exception StackTrace

                // StackTrace is null for an exception that was never thrown, and then this section
                // is skipped.
                if (exception.StackTrace != null)
                {
                    // To make it more humanly readable, I have insert the current ident (can be several \t) before every line.
                    string text = ident + exception.StackTrace.Replace(Environment.NewLine, Environment.NewLine + ident);
                    // The result is the label "Stack trace:", then a line break, then the indented
                    // trace text and another line break.
                    sb.AppendFormat("{0}{1}:{3}{2}{3}", ident, "Stack trace", text, Environment.NewLine);
                }

                #endregion Exception StackTrace

                // Just to make it nicer and more human readable.
                sb.Append(Environment.NewLine);

                // Check if this is an inner exception ?
                exception = exception.InnerException;

                // Increase the ident.
                ident += "\t";
            }
            while (exception != null);

            return sb.ToString();
        }

        /// <summary>
        /// The machine name, application domain name, thread principal name and current Windows
        /// account are gathered under fixed labels. "&lt;Unknown&gt;" is used when no Windows
        /// identity is returned.
        /// </summary>
        private static IEnumerable<KeyValuePair<string, string>> GetAdditionalInfo()
        {
            Dictionary<string, string> info = new Dictionary<string, string>();
            info.Add("Machine Name", Environment.MachineName);
            info.Add("App Domain", AppDomain.CurrentDomain.FriendlyName);
            info.Add("Thread Identity", Thread.CurrentPrincipal.Identity.Name);

            // Get the current applications/Windows username being used (likely the service account)
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            string name = identity != null ? identity.Name : "<Unknown>";
            info.Add("Windows Identity", name);

            return info;
        }

        /// <summary>
        /// A null trace returns null rather than an empty string. Frames whose method cannot be
        /// resolved are skipped entirely.
        /// </summary>
        public static string Format(StackTrace trace)
        {
            if (trace == null)
                return null;

            bool isFirst = true;
            StringBuilder sb = new StringBuilder(255);

            for (int i = 0; i < trace.FrameCount; i++)
            {
                StackFrame sf = trace.GetFrame(i);
                MethodBase mi = sf.GetMethod();

                if (mi == null)
                    continue;

                // isFirst puts a line break only between frames. The single trailing line break is
                // added after the loop.
                if (isFirst)
                {
                    isFirst = false;
                }
                else
                {
                    sb.Append(Environment.NewLine);
                }

                sb.AppendFormat(CultureInfo.InvariantCulture, "{0} ", "at");

                Type t = mi.DeclaringType;

                // Nested type names use '+', which is turned into '.', so Outer+Inner prints as
                // Outer.Inner. A missing declaring type leaves only the leading dot.
                string name = (t != null ? t.FullName : null) ?? string.Empty;
                sb.Append(name.Replace('+', '.'));

                sb.Append(".");
                sb.Append(mi.Name);

                // Generic method arguments are listed by short type name in square brackets, for
                // example Get[String,Int32].
                if (mi is MethodInfo && mi.IsGenericMethod)
                {
                    Type[] gens = mi.GetGenericArguments();
                    sb.Append("[");
                    for (int j = 0; j < gens.Length; j++)
                    {
                        if (j > 0)
                        {
                            sb.Append(",");
                        }
                        sb.Append(gens[j].Name);
                    }
                    sb.Append("]");
                }
                sb.Append("(");
                ParameterInfo[] ps = mi.GetParameters();
                bool fFirstParam = true;
                foreach (ParameterInfo pi in ps)
                {
                    if (fFirstParam)
                    {
                        fFirstParam = false;

                    }
                    else
                    {
                        sb.Append(", ");
                    }

                    // Parameter types are written with their short Name, without a namespace.
                    string typeName = pi.ParameterType.Name;

                    sb.Append(typeName + " " + pi.Name);
                }
                sb.Append(")");

                // An IL offset of -1 means the offset is unknown, and then no file lookup is
                // tried.
                if (sf.GetILOffset() != -1)
                {
                    // add file info, if it's available
                    string fileName = null;

                    // A SecurityException is swallowed, so a lack of permission only leaves out
                    // the file and line text.
                    try
                    {
                        fileName = sf.GetFileName();
                    }
                    catch (System.Security.SecurityException)
                    {
                        // If we are granted permission to read the file, we should see the info
                    }

                    // GetFileName returns null when no debug symbol information is available, and
                    // then the frame ends at the closing parenthesis.
                    if (fileName != null)
                    {
                        sb.Append(' ');
                        sb.AppendFormat(CultureInfo.InvariantCulture, "in {0}:line {1}", fileName, sf.GetFileLineNumber());
                    }
                }
            }

            sb.Append(Environment.NewLine);
            return sb.ToString();
        }

        #endregion Methods
    }
}
