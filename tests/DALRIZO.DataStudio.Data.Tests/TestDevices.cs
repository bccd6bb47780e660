/*
 * Builds the device records that the data tests import. Each call gives one record of a device
 * whose single sensor carries a temperature point, a pressure point and a three-sample series,
 * stamped Start plus the record index in minutes. Every value follows from the index, so tests can
 * compute what they expect, and numbers are written in the invariant culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DALRIZO.Realtime.RTOutSchema;

namespace DALRIZO.DataStudio.Data.Tests
{
    /// <summary>
    /// Device records as the instruments send them: one sensor with two points (temperature,
    /// pressure) and a three-sample time series, one record a minute.
    /// </summary>
    internal static class TestDevices
    {
        public static readonly DateTime Start = new DateTime(2020, 6, 1, 10, 0, 0, DateTimeKind.Utc);

        public static double Temperature(int record) { return 10 + record * 0.5; }

        /// <summary>
        /// record is zero-based: record 2 is sent as RecordNumber 3 at Start + 2 minutes, with
        /// temperature 11, pressure 102 and series "2;2.25;2.5".
        /// </summary>
        public static Device Create(int record, int sensorStatus = 0)
        {
            var sensor = new SensorData
            {
                ID = "SN100", Descr = "Temp sensor", ProdNo = "4017", ProdName = "Temperature", SerialNo = "100",
                NodeTypeID = 5, NodeTypeIDSpecified = true, StatusCode = sensorStatus, StatusCodeSpecified = true,
                Parameters = new Parameters
                {
                    Point = new List<Parameter>
                    {
                        new Parameter { ID = "16", Descr = "Temperature", Type = "VT_R4", Unit = "DegC", Value = Inv(Temperature(record)) },
                        new Parameter { ID = "32", Descr = "Pressure", Type = "VT_R4", Unit = "kPa", Value = Inv(100 + record) },
                    },
                    TimeSeries = new List<TimeSeries>
                    {
                        new TimeSeries { ID = "48", Descr = "Wave", Type = "VT_ARRAY|VT_R4", Unit = "m", NumSamples = 3, NumSamplesSpecified = true,
                            Value = string.Join(";", Enumerable.Range(0, 3).Select(i => Inv(record + i * 0.25))) },
                    },
                },
            };
            return new Device
            {
                ID = "SG-1", SessionID = "SG-1-session", Descr = "Test device", SerialNo = "1", ProdNo = "5059", ProdName = "Test",
                ProtocolVer = 6.0, ProtocolVerSpecified = true, Time = Start.AddMinutes(record),
                Data = new List<Realtime.RTOutSchema.Data> { new Realtime.RTOutSchema.Data { SessionID = "S1", RecordNumber = record + 1, Time = Start.AddMinutes(record), SensorData = new List<SensorData> { sensor } } },
            };
        }

        public static string Inv(double value)
        {
            // Invariant formatting keeps '.' as the decimal separator, so the text does not depend
            // on the machine's culture.
            return value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
