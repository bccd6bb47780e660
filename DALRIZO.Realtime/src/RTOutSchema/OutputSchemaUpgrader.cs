/*
 * Rewrites protocol output XML text with regular expressions so that documents from older protocol
 * versions match the current layout. The two public entry points differ only in the root tag they
 * look for, <Device> or <Data>. Both read ProdName and ProtocolVer from that tag's attributes and
 * may stamp placeholder timestamps with the current UTC time. They then apply version-gated
 * rewrites in a fixed order: point values, old status elements and Data attributes below 5, and
 * structured status elements below 6.
 */
using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace DALRIZO.Realtime.RTOutSchema
{
    /// <summary>
    /// Upgrades xml protocol output elements to a supported version.
    /// </summary>
    public static class OutputSchemaUpgrader
    {
        #region Private constant fields.

        /// <summary>
        /// Attribute names and values are captured once per repetition of the attribute group, so
        /// Captures[i] of Name and Captures[i] of Value belong to the same attribute.
        /// </summary>
        private const string AttributeNameGroup = "Name";
        private const string AttributeValueGroup = "Value";
        /// <summary>
        /// Matches an opening tag with one or more name="value" attributes; the tag must close with
        /// &gt; directly after its last attribute, so a tag without attributes does not match.
        /// </summary>
        private const string DeviceElementRegexString = "<Device(?:\\s+(?<Name>[^\\s=]+)=\"(?<Value>[^\"]*)\")+>";
        private const string DataElementRegexString = "<Data(?:\\s+(?<Name>[^\\s=]+)=\"(?<Value>[^\"]*)\")+>";
        private const string PointValuePrefixGroup = "Prefix";
        private const string PointValueGroup = "Value";
        private const string PointValuePostfixGroup = "Postfix";
        /// <summary>
        /// Prefix is the Point opening tag, Value is the text straight after it, and Postfix is an
        /// optional Status element plus the closing tag; a Point whose first child is an element
        /// does not match.
        /// </summary>
        private const string PointValueRegexString = "(?<Prefix><Point[^>]*>)(?<Value>[^<]+)(?<Postfix>(<Status>.*?</Status>)?</Point>)";
        private const string StatusCodeGroup = "Code";
        private const string StatusDescrGroup = "Descr";
        /// <summary>
        /// Old-style status text such as "3:Sensor fault" yields Code 3; text without a leading
        /// number and colon leaves Code empty.
        /// </summary>
        private const string StatusElementRegexString = "<Status>[\\r\\n]*((?<Code>\\d+):)?(?<Descr>[^<\\r\\n]+)[\\r\\n]*</Status>";
        /// <summary>
        /// Structured status with optional Level and Descr but a required Code element, whose text
        /// may still be empty.
        /// </summary>
        private const string StatusElementV5RegexString = "<Status>\\s*(?:<Level>[^<]*</Level>)?\\s*(?:<Code>(?<Code>[^<]*)</Code>)\\s*(?:<Descr>[^<]*</Descr>)?\\s*</Status>";
        /// <summary>
        /// Literal placeholder timestamp; it holds no regex metacharacters, so it matches only that
        /// exact text.
        /// </summary>
        private const string MissingDateTimeRegexString = "1900-01-01T00:00:00Z";
        private const string XmlDateTimeFormat = "yyyy-MM-ddTHH:mm:ss.fffZ";

        #endregion

        #region Private static readonly fields.

        private static readonly Regex s_StatusElementRegex = new Regex(StatusElementRegexString);
        private static readonly Regex s_StatusElementV5Regex = new Regex(StatusElementV5RegexString);
        private static readonly Regex s_DeviceElementRegex = new Regex(DeviceElementRegexString);
        private static readonly Regex s_DataElementRegex = new Regex(DataElementRegexString);
        private static readonly Regex s_MissingDateTimeRegex = new Regex(MissingDateTimeRegexString);
        private static readonly Regex s_PointValueRegex = new Regex(PointValueRegexString);

        #endregion

        /// <summary>
        /// Upgrades an xml protocol output device element to a supported version.
        /// </summary>
        /// <param name="xml">An xml string.</param>
        /// <returns>An upgraded xml string.</returns>
        /// <exception cref="System.InvalidOperationException">Thrown when the root element is missing.</exception>
        public static string UpgradeXml(string xml)
        {
            if (string.IsNullOrEmpty(xml))
            {
                return xml; // nothing to do here.
            }
            // Only the first matching root tag is used to read the product name and version.
            Match match = s_DeviceElementRegex.Match(xml);
            if (!match.Success)
            {
                throw new InvalidOperationException("Protocol version upgrader is unable to find a valid root element <Device>.");
            }
            return UpgradeXmlInternal(xml, match);
        }

        /// <summary>
        /// Upgrades an xml protocol output data element to a supported version.
        /// </summary>
        /// <param name="xml">An xml string.</param>
        /// <returns>An upgraded xml string.</returns>
        /// <exception cref="System.InvalidOperationException">Thrown when the root element is missing.</exception>
        public static string UpgradeDataXml(string xml)
        {
            if (string.IsNullOrEmpty(xml))
            {
                return xml; // nothing to do here.
            }
            Match match = s_DataElementRegex.Match(xml);
            if (!match.Success)
            {
                throw new InvalidOperationException("Protocol version upgrader is unable to find a valid root element <Data>.");
            }
            return UpgradeXmlInternal(xml, match);
        }

        private static string UpgradeXmlInternal(string xml, Match match)
        {
            // A root tag without ProtocolVer keeps 0.0 and so receives every upgrade step; without
            // ProdName the empty name gets the timestamp replacement.
            double protocolVersion = 0.0;
            string productName = string.Empty;
            ParseProductNameAndProtocolVersion(match, ref productName, ref protocolVersion);
            xml = ReplaceMissingDateTimeStringIfNeeded(xml, productName);
            return UpgradeProtocolVersion(xml, protocolVersion);
        }

        private static string ReplaceMissingDateTimeStringIfNeeded(string xml, string productName)
        {
            // The product name was lower-cased when parsed, so this check ignores case; every
            // other product has each placeholder replaced.
            if (!productName.Contains("seaguard") && !productName.Contains("smartguard"))
            {
                xml = ReplaceMissingDateTimeString(xml);
            }
            return xml;
        }

        private static string UpgradeProtocolVersion(string xml, double protocolVersion)
        {
            // Order matters: the value is moved first because the Point pattern's Postfix expects
            // <Status>, not <StatusCode>. Example: <Point
            // ID="1">12.5<Status>3:Fault</Status></Point> becomes <Point
            // ID="1"><StatusCode>3</StatusCode><Value>12.5</Value></Point>.
            if (protocolVersion < 5.0)
            {
                xml = UpgradePointValue(xml);
                xml = UpgradeStatusElements(xml);
                xml = UpgradeDataElement(xml);
            }
            // Version 5.2 gets only this step, version 4 gets all four steps, and version 6 or
            // later is returned unchanged apart from the timestamp step.
            if (protocolVersion < 6)
            {
                xml = UpgradeStatusElementV5(xml);
            }
            return xml;
        }

        private static void ParseProductNameAndProtocolVersion(Match match, ref string productName, ref double protocolVersion)
        {
            // A later attribute with the same name overwrites an earlier one.
            for (int i = 0; i < match.Groups[AttributeNameGroup].Captures.Count; i++)
            {
                if (match.Groups[AttributeNameGroup].Captures[i].Value == "ProdName")
                {
                    productName = match.Groups[AttributeValueGroup].Captures[i].Value.ToLowerInvariant();
                }
                else if (match.Groups[AttributeNameGroup].Captures[i].Value == "ProtocolVer")
                {
                    // Parsed with the invariant culture so "4.5" reads as 4.5 on every machine; a
                    // value that is not a number makes double.Parse throw a FormatException.
                    protocolVersion = double.Parse(match.Groups[AttributeValueGroup].Captures[i].Value, NumberStyles.Float, CultureInfo.InvariantCulture);
                }
            }
        }

        private static string ReplaceMissingDateTimeString(string xml)
        {
            // The current UTC time is formatted once per call, so every placeholder in one
            // document gets the same timestamp.
            xml = s_MissingDateTimeRegex.Replace(xml, DateTime.UtcNow.ToString(XmlDateTimeFormat, CultureInfo.InvariantCulture));
            return xml;
        }

        private static string UpgradeDataElement(string xml)
        {
            xml = s_DataElementRegex.Replace(xml, UpgradeDataElement);
            return xml;
        }

        /// <summary>
        /// Keeps the Data tag with all its attributes and appends child elements copied from them,
        /// e.g. &lt;Data Time="t" RecordNumber="7"&gt; becomes &lt;Data Time="t"
        /// RecordNumber="7"&gt;&lt;Time&gt;t&lt;/Time&gt;&lt;RecordNumber&gt;7&lt;/RecordNumber&gt;;
        /// an absent attribute adds no element.
        /// </summary>
        private static string UpgradeDataElement(Match match)
        {
            string recordNumber = null;
            string time = null;
            StringBuilder result = new StringBuilder();

            for (int i = 0; i < match.Groups[AttributeNameGroup].Captures.Count; i++)
            {
                if (match.Groups[AttributeNameGroup].Captures[i].Value == "Time")
                {
                    time = match.Groups[AttributeValueGroup].Captures[i].Value;
                }
                else if (match.Groups[AttributeNameGroup].Captures[i].Value == "RecordNumber")
                {
                    recordNumber = match.Groups[AttributeValueGroup].Captures[i].Value;
                }
            }
            result.Append(match.Value);
            if (time != null)
            {
                result.Append("<Time>" + time + "</Time>");
            }
            if (recordNumber != null)
            {
                result.Append("<RecordNumber>" + recordNumber + "</RecordNumber>");
            }
            return result.ToString();
        }

        private static string UpgradePointValue(string xml)
        {
            xml = s_PointValueRegex.Replace(xml, UpgradePointValue);
            return xml;
        }

        private static string UpgradePointValue(Match match)
        {
            string valueElementString;
            StringBuilder result = new StringBuilder();


            // The raw text is inserted as is, without trimming or escaping.
            valueElementString = string.Format("<Value>{0}</Value>", match.Groups["Value"].Value);

            // The value goes after the status, since the schema orders StatusCode before Value.
            result.Append(match.Groups[PointValuePrefixGroup].Value);
            result.Append(match.Groups[PointValuePostfixGroup].Value.Replace("</Point>", valueElementString + "</Point>"));

            return result.ToString();
        }

        private static string UpgradeStatusElements(string xml)
        {
            return s_StatusElementRegex.Replace(xml, UpgradeStatusElement);
        }

        private static string UpgradeStatusElementV5(string xml)
        {
            return s_StatusElementV5Regex.Replace(xml, UpgradeStatusElement);
        }

        /// <summary>
        /// Shared by both status patterns, since each names its code group Code.
        /// </summary>
        private static string UpgradeStatusElement(Match match)
        {
            string code = match.Groups[StatusCodeGroup].Value;
            // The description and level are dropped; only the numeric code survives, and a status
            // without a code leaves no element.
            return code.Length == 0 ? string.Empty : string.Format("<StatusCode>{0}</StatusCode>", code);
        }
    }
}
