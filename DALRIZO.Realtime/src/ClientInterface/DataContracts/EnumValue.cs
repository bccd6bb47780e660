namespace DALRIZO.Realtime.ClientInterface.DataContracts
{
    using System;
    using System.Text.RegularExpressions;
    using System.Xml.Serialization;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using System.Collections.Generic;
    
    /// <summary>
    /// The EnumValue class is used to store a representation of an enumerator.
    /// </summary>
    [Serializable]
    [DataContract(Name = "EnumValue", Namespace = "http://www.dalrizo.no/CollectorService")]
    [ImmutableObject(true)]
    public class EnumValue : EntityBase, IEquatable<EnumValue>
    {
        /// <summary>
        /// Equality and hash use only Value, so entries with the same number but different
        /// descriptions count as equal.
        /// </summary>
        [DataMember]
        public double Value { get; set; }

        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Initializes an new instance of the EnumValue class.
        /// </summary>
        /// <param name="value">The value of the enumerator.</param>
        /// <param name="description">The description of the enumerator.</param>
        public EnumValue(double value, string description)
        {
            Value = value;
            Description = description;
        }

        /// <summary>
        /// Initializes an new instance of the EnumValue class.
        /// </summary>
        /// <param name="value">The value of the enumerator.</param>
        /// <param name="description">The description of the enumerator.</param>
        public EnumValue(string value, string description)
        {
            // Parsed with the invariant culture, so "1.5" reads the same on any locale. A
            // malformed string throws FormatException.
            Value = double.Parse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture);
            Description = description;
        }

        /// <summary>
        /// Static method that will parse the "EnumAttribute" string defined in the UI schema. It will return a list of
        /// EnumValue's.
        /// </summary>
        /// <param name="enumAttribute">The "EnumAttribute" string defined in the UI schema.</param>
        /// <returns>A list of EnumValue's.</returns>
        public static List<EnumValue> CreateFromEnumAttribute(string enumAttribute)
        {
            // Null and empty input both raise ArgumentNullException.
            if (String.IsNullOrEmpty(enumAttribute))
            {
                throw new ArgumentNullException("enumAttribute", "Unable to parse empty string as a value/description list.");
            }

            // Each match is "description=value" with an optional ";" or "," after it. For example,
            // "Off=0;On=1" gives (0, "Off") and (1, "On"). Spaces are kept in the description.
            Match match = s_ValuePairRegex.Match(enumAttribute);

            // Success needs only one pair somewhere in the text; text that fits no pair is
            // skipped.
            if (match.Success == false)
            {
                throw new ArgumentException("Unable to parse input string as value/description list.", "enumAttribute");
            }

            List<EnumValue> values = new List<EnumValue>();
            while (match.Success)
            {
                // A value that is not a number, as in "Off=x", throws FormatException and no list
                // is returned.
                double value = double.Parse(match.Groups["Value"].Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture);
                values.Add(new EnumValue(value, match.Groups["Description"].Value));
                match = match.NextMatch();
            }

            return values;
        }

        /// <summary>
        /// Returns the description of the EnumValue as a string.
        /// </summary>
        /// <returns>A string with the description of the EnumValue.</returns>
        public override string ToString()
        {
            return Description;
        }

        // override object.GetHashCode
        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        public bool Equals(EnumValue other)
        {
            if (other == null)
            {
                return false;
            }

            return Value == other.Value;
        }

        private static readonly Regex s_ValuePairRegex = new Regex("(?<Description>[^=]+)=(?<Value>[^=,;]+)[;,]?");
    }
}
