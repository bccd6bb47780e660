/*
 * Holds a calendar time as eight unsigned 16-bit fields in the Win32 SYSTEMTIME layout and turns
 * it into a DateTime of a caller-chosen kind through ToDateTime.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;

namespace DALRIZO.Realtime.ClientInterface.FormatConversion.Rdcp600
{
    /// <summary>
    /// SYSTEMTIME Win32 struct
    /// </summary>
    [CLSCompliant(false)]
    [SuppressMessage("Microsoft.Interoperability", "CA1401:PInvokesShouldNotBeVisible", Justification = "This is only internal usage."), SuppressMessage("Microsoft.Performance", "CA1815:OverrideEqualsAndOperatorEqualsOnValueTypes", Justification = "Not used.")]
    public struct SYSTEMTIME
    {
        /// <summary>
        /// Each field is marshaled as an unsigned 2-byte value, and C# structs lay fields out
        /// sequentially by default, so reordering these fields changes what marshaled data maps
        /// onto.
        /// </summary>
        [MarshalAs(UnmanagedType.U2)]
        internal UInt16 Year;

        [MarshalAs(UnmanagedType.U2)]
        internal UInt16 Month;

        /// <summary>
        /// ToDateTime ignores this field, because DateTime works out the weekday from the year,
        /// month and day.
        /// </summary>
        [MarshalAs(UnmanagedType.U2)]
        internal UInt16 DayOfWeek;

        [MarshalAs(UnmanagedType.U2)]
        internal UInt16 Day;

        [MarshalAs(UnmanagedType.U2)]
        internal UInt16 Hour;

        [MarshalAs(UnmanagedType.U2)]
        internal UInt16 Minute;

        [MarshalAs(UnmanagedType.U2)]
        internal UInt16 Second;

        [MarshalAs(UnmanagedType.U2)]
        internal UInt16 Milliseconds;
        
        /// <summary>
        /// Converts the current SYSTEMTIME to a System.DateTime
        /// </summary>
        /// <param name="kind">The kind of date time we want output for</param>
        /// <returns>The system.datetime</returns>
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", Justification = "ymd order is always used.")]
        public DateTime ToDateTime(DateTimeKind kind)
        {
            // The DateTime constructor throws ArgumentOutOfRangeException on out-of-range parts,
            // such as Month 13, Day 30 with Month 2, or Milliseconds 1000.
            return new DateTime(Year, Month, Day, Hour, Minute, Second, Milliseconds, kind);
        }        
    }
}
