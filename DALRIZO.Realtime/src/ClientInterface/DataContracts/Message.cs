using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;

namespace DALRIZO.Realtime.ClientInterface.DataContracts
{
    /// <summary>
    /// Base of the messages the collector service hands to its clients; parses the variant value
    /// strings of the device into typed values.
    /// </summary>
    [Serializable]
    [DataContract(Name = "Message", Namespace = Constants.ServiceNamespace)]
    public abstract class Message : EntityBase
    {
        /// <summary>
        /// Parses a single value, e.g. "8", "2.5", "1", "true", an enum name or number, or a protocol date.
        /// </summary>
        protected object ParseValueType<T>(string value)
        {
            return ParseValue(typeof(T), value);
        }

        /// <summary>
        /// Parses an array value whose elements are separated by <see cref="Protocol.ArrayDelimiter"/>,
        /// e.g. "1;2;3"; an empty string gives an empty list.
        /// </summary>
        protected object ParseValueTypeList<T>(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return new List<T>();
            }

            return value.Split(Protocol.ArrayDelimiter).Select(element => (T)ParseValue(typeof(T), element)).ToList();
        }

        private static object ParseValue(Type type, string value)
        {
            if (type == typeof(string))
            {
                return value;
            }

            value = value.Trim();
            if (type.IsEnum)
            {
                return Enum.Parse(type, value, true);
            }

            if (type == typeof(bool))
            {
                int number;
                return int.TryParse(value, out number) ? number != 0 : bool.Parse(value);
            }

            if (type == typeof(DateTime))
            {
                return DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
            }

            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
