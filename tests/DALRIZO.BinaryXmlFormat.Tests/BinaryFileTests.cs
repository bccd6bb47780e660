/*
 * Checks the BinaryFile round trip: a Device template with two sensors is registered with
 * SetWriteTemplate, then changed in place and passed to WriteDataRecord once per record before
 * Serialize returns the bytes. Reading goes the other way: ParseHeaderAndDefinitions, the file's
 * XmlTemplate deserialized into a Device, SetReadTarget with that Device, then ParseNextDataRecord
 * until it returns false, each call filling the same Device. Further tests damage chosen sections
 * of a written file and expect an InvalidDataException naming the fault, and follow the progress
 * events over a 20-record read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using DALRIZO.BinaryXmlFormat;
using DALRIZO.Realtime.ClientInterface.Utilities;
using DALRIZO.Realtime.RTOutSchema;
using Xunit;

namespace DALRIZO.BinaryXmlFormat.Tests
{
	public class BinaryFileTests
	{
		/// <summary>
		/// A fixed UTC instant, so times read back compare exactly; record n is stamped s_Start
		/// plus n minutes.
		/// </summary>
		private static readonly DateTime s_Start = new DateTime(2024, 5, 1, 12, 0, 0, DateTimeKind.Utc);

		/// <summary>
		/// Two sensors: the first with two points, the second with a point and a time series (an
		/// array parameter). Every optional value the records may carry is specified.
		/// </summary>
		private static Device CreateTemplate()
		{
			// Every optional field is marked specified, so the template defines it; the values are
			// placeholders that SetRecord overwrites before each write.
			Func<string, string, Parameter> point = (id, descr) => new Parameter
			{
				ID = id, Descr = descr, Unit = "u" + id, StatusCode = 0, StatusCodeSpecified = true, TimeOffset = 0, TimeOffsetSpecified = true, Value = "0"
			};
			return new Device
			{
				ID = "dev", SessionID = "S1", Descr = "Test device", SerialNo = "17", ProdNo = "5217", ProdName = "Logger", DeviceType = DeviceType.Instrument, DeviceTypeSpecified = true,
				SystemInformation = new List<SystemInfo> { new SystemInfo(ESystemParameter.Owner, "Owner", "Lab") },
				Data = new List<Data>
				{
					new Data
					{
						SessionID = "S1", Time = s_Start, RecordNumber = 0,
						SensorData = new List<SensorData>
						{
							new SensorData { ID = "1", Descr = "Temperature", StatusCode = 0, StatusCodeSpecified = true, Parameters = new Parameters { Point = new List<Parameter> { point("10", "Temp"), point("11", "Pressure") } } },
							new SensorData
							{
								ID = "2", Descr = "Current", StatusCode = 0, StatusCodeSpecified = true,
								Parameters = new Parameters
								{
									Point = new List<Parameter> { point("20", "Speed") },
									TimeSeries = new List<TimeSeries> { new TimeSeries { ID = "21", Descr = "Burst", StatusCode = 0, StatusCodeSpecified = true, NumSamples = 3, NumSamplesSpecified = true, Value = "0;0;0" } }
								}
							}
						}
					}
				}
			};
		}

		/// <summary>
		/// Changes the one Data entry in place so that each field depends on n; for n = 2: Temp
		/// "12.5" with time offset 0.5, Pressure "1002" with status 3, Speed "-2", Burst
		/// "2.5;3.5;4.5", device type Sensor, system value "Lab2".
		/// </summary>
		private static void SetRecord(Device device, int n)
		{
			Data data = device.Data[0];
			// Device-level and system-information values change per record too, and the read test
			// expects each record's own value back.
			device.DeviceType = n == 2 ? DeviceType.Sensor : DeviceType.Instrument;
			device.SystemInformation[0].Value = "Lab" + n;
			data.RecordNumber = n;
			data.Time = s_Start.AddMinutes(n);
			data.SensorData[0].Parameters.Point[0].Value = (10.5 + n).ToString(System.Globalization.CultureInfo.InvariantCulture);
			data.SensorData[0].Parameters.Point[1].Value = (1000 + n).ToString(System.Globalization.CultureInfo.InvariantCulture);
			data.SensorData[0].Parameters.Point[1].StatusCode = n == 2 ? 3 : 0;
			// Record 3 leaves out the time offset of the first point.
			data.SensorData[0].Parameters.Point[0].TimeOffset = 0.25 * n;
			data.SensorData[0].Parameters.Point[0].TimeOffsetSpecified = n != 3;
			data.SensorData[1].StatusCode = n;
			data.SensorData[1].Parameters.Point[0].Value = "-" + n;
			// Enumerable.Range(n, 3) gives n, n+1, n+2, so n = 1 writes "1.5;2.5;3.5", three
			// samples to match NumSamples.
			data.SensorData[1].Parameters.TimeSeries[0].Value = string.Join(";", Enumerable.Range(n, 3).Select(x => x + ".5"));
		}

		/// <summary>
		/// The template must be set before the first WriteDataRecord; records are numbered 1 to
		/// recordCount, so the template's record 0 is never written by WriteDataRecord.
		/// </summary>
		private static byte[] WriteFile(int recordCount)
		{
			Device device = CreateTemplate();
			var file = new BinaryFile();
			file.SetWriteTemplate(device);
			for (int n = 1; n <= recordCount; n++)
			{
				SetRecord(device, n);
				file.WriteDataRecord(device);
			}
			return file.Serialize();
		}

		[Fact]
		public void RecordsWrittenFromTemplateAreReadBackIntoTemplate()
		{
			var file = new BinaryFile();
			file.ParseHeaderAndDefinitions(WriteFile(3));
			// The read target is built from the template stored in the file, so reading needs
			// nothing from the writer's Device.
			Device device = Serializer.Deserialize<Device>(file.XmlTemplate);
			file.SetReadTarget(device);

			for (int n = 1; n <= 3; n++)
			{
				// Each successful call overwrites the same Device, which is why Data[0] is read
				// again after every call.
				Assert.True(file.ParseNextDataRecord());
				Data data = device.Data[0];
				Parameter temp = data.SensorData[0].Parameters.Point[0];
				Assert.Equal(n, data.RecordNumber);
				Assert.Equal(s_Start.AddMinutes(n), data.Time);
				Assert.Equal("Temperature", data.SensorData[0].Descr);
				Assert.Equal((10.5 + n).ToString(System.Globalization.CultureInfo.InvariantCulture), temp.Value);
				Assert.Equal((1000 + n).ToString(), data.SensorData[0].Parameters.Point[1].Value);
				Assert.Equal(n == 2 ? 3 : 0, data.SensorData[0].Parameters.Point[1].StatusCode);
				Assert.Equal(n, data.SensorData[1].StatusCode);
				Assert.Equal("-" + n, data.SensorData[1].Parameters.Point[0].Value);
				Assert.Equal(string.Format("{0}.5;{1}.5;{2}.5", n, n + 1, n + 2), data.SensorData[1].Parameters.TimeSeries[0].Value);
				Assert.Equal(3, data.SensorData[1].Parameters.TimeSeries[0].NumSamples);
				Assert.Equal("Lab" + n, device.SystemInformation[0].Value);
				Assert.Equal(n == 2 ? DeviceType.Sensor : DeviceType.Instrument, device.DeviceType);
				// Absent from record 3, so its XxxSpecified flag is cleared rather than the template's value kept.
				Assert.Equal(n != 3, temp.TimeOffsetSpecified);
				// The offset is only compared where it was written; for n = 2 it is 0.5.
				if (n != 3) Assert.Equal(0.25 * n, temp.TimeOffset);
			}
			// After the third record there is nothing left and the call returns false.
			Assert.False(file.ParseNextDataRecord());
		}

		public static IEnumerable<object[]> DamagedFiles()
		{
			// Each case: how to damage a good file, and the words of the error.
			yield return new object[] { "xml", "CRC mismatch" };
			yield return new object[] { "config", "CRC mismatch" };
			yield return new object[] { "truncated", "past the end" };
			yield return new object[] { "record", "Unknown node id" };
		}

		[Theory]
		[MemberData(nameof(DamagedFiles))]
		public void DamagedFileEndsInTheSectionsError(string damage, string error)
		{
			byte[] bytes = WriteFile(1);
			// Treats the header as 8-byte entries, one per section, whose first four bytes hold
			// that section's start offset in the machine's byte order; sections 0, 2 and 3 are the
			// ones damaged below.
			Func<int, int> offsetOf = section => BitConverter.ToInt32(bytes, section * 8);
			switch (damage)
			{
				// Flipping bit 0x20 of one byte inside a section changes its content without
				// changing its length, so only the checksum can catch it.
				case "xml": bytes[offsetOf(0) + 10] ^= 0x20; break;
				case "config": bytes[offsetOf(2)] ^= 0x20; break;
				// Dropping the last byte leaves the record data short, so reading must stop at the
				// file's end.
				case "truncated": Array.Resize(ref bytes, bytes.Length - 1); break;
				// Bytes 2 and 3 of the record section become 0xFF, which the test expects the
				// reader to report as an unknown node id.
				case "record": bytes[offsetOf(3) + 2] = 0xFF; bytes[offsetOf(3) + 3] = 0xFF; break;
			}
			var file = new BinaryFile();
			// All three steps run inside one Record.Exception because the damage may be found by
			// any of them; if none throws, e is null and IsType fails.
			Exception e = Record.Exception(() =>
			{
				file.ParseHeaderAndDefinitions(bytes);
				file.SetReadTarget(Serializer.Deserialize<Device>(file.XmlTemplate));
				file.ParseNextDataRecord();
			});
			Assert.IsType<InvalidDataException>(e);
			Assert.Contains(error, e.Message);
		}

		[Fact]
		public void ProgressRisesToHundred()
		{
			var percentages = new List<int>();
			var file = new BinaryFile();
			file.ParseProgressChanged += (s, e) => percentages.Add(e.ProgressPercentage);
			file.ParseHeaderAndDefinitions(WriteFile(20));
			file.SetReadTarget(Serializer.Deserialize<Device>(file.XmlTemplate));
			while (file.ParseNextDataRecord())
			{
			}
			// The last report must be 100, there must be more than three reports for 20 records,
			// and the list equals its sorted copy, so it never falls, though repeats are allowed.
			Assert.Equal(100, percentages.Last());
			Assert.True(percentages.Count > 3);
			Assert.Equal(percentages.OrderBy(x => x), percentages);
		}
	}
}
