/*
 * Checks two conversions of real-time output XML. XmlToCsvConverter turns deserialized Device
 * records into delimited text, and OutputSchemaUpgrader rewrites older protocol layouts into the
 * current schema. The CSV test fills one template record twice, with different record numbers and
 * temperatures. The upgrader tests pass hand-built device XML through the Upgrade helper.
 */
using System;
using System.Globalization;
using System.Linq;
using DALRIZO.Realtime.ClientInterface.FormatConversion;
using DALRIZO.Realtime.RTOutSchema;
using Xunit;

namespace DALRIZO.Realtime.Tests
{
    public class OutputXmlTests
    {
        /// <summary>
        /// Template for string.Format: {0} is the record number and {1} the temperature text. The
        /// second point has an empty value, and the time series declares three samples but carries
        /// two.
        /// </summary>
        private const string Record =
            "<?xml version=\"1.0\"?>" +
            "<Device ID=\"SG-1\" SessionID=\"S1\" SerialNo=\"42\" ProdNo=\"5059\" ProdName=\"Seaguard\" ProtocolVer=\"6\" xmlns=\"http://www.dalrizo.no/RTOutSchema\">" +
            "<Time>2021-03-04T05:00:00Z</Time>" +
            "<Data SessionID=\"D1\"><Time>2021-03-04T05:00:00Z</Time><RecordNumber>{0}</RecordNumber>" +
            "<SensorData ID=\"4017-11\" Descr=\"Temp\"><StatusCode>0</StatusCode><Parameters>" +
            "<Point ID=\"0\" Descr=\"Temperature\" Type=\"VT_R8\" Unit=\"DegC\"><StatusCode>3</StatusCode><Value>{1}</Value></Point>" +
            "<Point ID=\"1\" Descr=\"Missing\" Type=\"VT_R8\"><Value></Value></Point>" +
            "<TimeSeries ID=\"2\" Descr=\"Samples\" Type=\"VT_ARRAY|VT_R8\" NumSamples=\"3\"><Value>1.25;2.5</Value></TimeSeries>" +
            "</Parameters></SensorData></Data></Device>";

        [Fact]
        public void CsvConverterWritesHeadersOnceAndValuesInCulture()
        {
            // InvariantCulture is read-only, so a writable clone is needed before the decimal
            // separator can be set to a comma.
            var culture = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            culture.NumberFormat.NumberDecimalSeparator = ",";
            var converter = new XmlToCsvConverter(culture, ";");

            string first = converter.CreateRecord(Device.Deserialize(string.Format(Record, 1, "12.50")));
            string second = converter.CreateRecord(Device.Deserialize(string.Format(Record, 2, "13.75")));

            // RemoveEmptyEntries drops blank lines, so the indexes below count only non-empty
            // lines.
            var firstLines = first.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            Assert.StartsWith("Device ID;Product Number;", firstLines[0]);
            Assert.StartsWith("SG-1;5059;42;Seaguard;", firstLines[1]);
            // Samples takes three columns because NumSamples is 3, and each parameter is followed
            // by Status and Time Offset columns.
            Assert.Contains(";Temperature (DegC);Status;Time Offset;Missing;Status;Time Offset;Samples;;;Status;", firstLines[3]);
            // "12.50" comes out as "12,50" and the empty Missing value as =NA(). The series
            // "1.25;2.5" fills two of its three columns, and the third holds =NA().
            Assert.EndsWith(";0;;12,50;3;;=NA();;;1,25;2,5;=NA();;;", firstLines[4]);

            // Same sessions: the next record is a value line only.
            var secondLines = second.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Single(secondLines);
            Assert.EndsWith(";0;;13,75;3;;=NA();;;1,25;2,5;=NA();;;", secondLines[0]);
        }

        /// <summary>
        /// In protocol 4, time and record number are attributes and the status is text after the
        /// value. A numeric prefix before the colon gives the code, and without it no code is set.
        /// In protocol 5 the status is nested and the value has its own element.
        /// </summary>
        [Theory]
        [InlineData("4", "<Data Time=\"2020-01-01T00:00:00Z\" RecordNumber=\"7\">", "<Point ID=\"0\" Type=\"VT_R8\">12.5<Status>3:Bad value</Status></Point>", 3)]
        [InlineData("4", "<Data Time=\"2020-01-01T00:00:00Z\" RecordNumber=\"7\">", "<Point ID=\"0\" Type=\"VT_R8\">12.5<Status>Bad value</Status></Point>", null)]
        [InlineData("5", "<Data><Time>2020-01-01T00:00:00Z</Time><RecordNumber>7</RecordNumber>",
            "<Point ID=\"0\" Type=\"VT_R8\"><Status><Level>2</Level><Code>3</Code><Descr>Bad value</Descr></Status><Value>12.5</Value></Point>", 3)]
        public void UpgraderBringsOldProtocolToCurrentSchema(string protocolVersion, string dataElement, string point, int? statusCode)
        {
            var device = Upgrade(protocolVersion, dataElement, point);

            Assert.Equal(7, device.Data[0].RecordNumber);
            Assert.Equal(new DateTime(2020, 1, 1, 0, 0, 0, DateTimeKind.Utc), device.Data[0].Time.ToUniversalTime());
            var parameter = device.Data[0].SensorData[0].Parameters.Point.Single();
            Assert.Equal("12.5", parameter.Value);
            // A status code left unspecified is compared as null.
            Assert.Equal(statusCode, parameter.StatusCodeSpecified ? parameter.StatusCode : (int?)null);
        }

        [Fact]
        public void UpgraderWrapsTheValueOfEveryPointOnOneLine()
        {
            var device = Upgrade("4", "<Data Time=\"2020-01-01T00:00:00Z\" RecordNumber=\"7\">",
                "<Point ID=\"0\" Type=\"VT_R8\">12.5<Status>3:Bad value</Status></Point><Point ID=\"1\" Type=\"VT_R8\">13<Status>1:Low</Status></Point>");

            // Both points share one line of XML, and each must come out with only its own value
            // text.
            Assert.Equal(new[] { "12.5", "13" }, device.Data[0].SensorData[0].Parameters.Point.Select(x => x.Value));
        }

        private static Device Upgrade(string protocolVersion, string dataElement, string points)
        {
            // The caller's data element is closed here, so it must be an opening tag only.
            string xml = "<Device ID=\"X\" ProdName=\"RDCP600\" ProtocolVer=\"" + protocolVersion + "\" xmlns=\"http://www.dalrizo.no/RTOutSchema\">" +
                         dataElement + "<SensorData ID=\"s\"><Parameters>" + points + "</Parameters></SensorData></Data></Device>";

            return Device.Deserialize(OutputSchemaUpgrader.UpgradeXml(xml));
        }
    }
}
