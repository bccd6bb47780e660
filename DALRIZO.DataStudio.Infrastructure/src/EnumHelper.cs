/*
 * Extension method that parses a string into an enum value of type T.
 */
using System;

namespace DALRIZO.DataStudio.Infrastructure
{
    public static class EnumHelper
    {
        public static T FromString<T>(this string value)
        {
            return (T)Enum.Parse(typeof (T), value);
        }
    }
}
