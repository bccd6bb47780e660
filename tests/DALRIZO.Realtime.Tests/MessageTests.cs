/*
 * Checks conversion between typed messages and device XML in three directions. A control message
 * is generated into RTControlSchema XML. RTOutSchema device responses are parsed into a typed
 * response with a validity flag. A device notification is parsed into a typed notification. Each
 * XML document is built inline, so the tests show the element and attribute layout each side
 * expects.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl;
using DALRIZO.Realtime.ClientInterface.DataContracts.Notifications;
using DALRIZO.Realtime.RTControlSchema;
using DALRIZO.Realtime.RTOutSchema;
using Xunit;

namespace DALRIZO.Realtime.Tests
{
    public class MessageTests
    {
        [Fact]
        public void ControlMessageBecomesRtControlXml()
        {
            // Each optional field sets its matching Specified flag. RecordingInterval is 2.7 to
            // show how a fraction is written.
            var message = new StartRecorderControlMessage
            {
                ControlId = "c1", ClientId = "client-7",
                StartTime = new DateTime(2021, 3, 4, 5, 6, 7, DateTimeKind.Utc), StartTimeSpecified = true,
                RecordingInterval = 2.7, RecordingIntervalSpecified = true,
                SuppressFlashing = true, SuppressFlashingSpecified = true
            };

            XNamespace ns = "http://www.dalrizo.no/RTControlSchema";
            // The message is generated, serialized and parsed back with LINQ to XML, so the
            // assertions inspect the actual document.
            var control = XDocument.Parse(message.GenerateMessage().Serialize()).Root;

            Assert.Equal(ns + "Control", control.Name);
            Assert.Equal("c1", (string)control.Attribute("ID"));
            Assert.Equal("client-7", (string)control.Element(ns + "From"));
            var command = control.Element(ns + "Commands").Element(ns + "Command");
            Assert.Equal(((int)ECommandType.StartRecorder).ToString(), (string)command.Attribute("ID"));
            // Arguments are keyed by their ID attribute; the asserts show 0 as the start time, 2
            // as the interval and 4 as the flashing flag.
            var arguments = command.Elements(ns + "Argument").ToDictionary(a => (string)a.Attribute("ID"), a => a.Value);
            // The UTC time is written with milliseconds and a Z suffix.
            Assert.Equal("2021-03-04T05:06:07.000Z", arguments["0"]);
            // 2.7 gives 2, so the fraction is cut off rather than rounded to 3.
            Assert.Equal("2", arguments["2"]); // integer interval unless decimals are supported
            Assert.Equal("true", arguments["4"]);
            // Only three arguments appear, so unset fields write no Argument.
            Assert.Equal(3, arguments.Count);
            // Parsing the serialized control back keeps the same argument count.
            Assert.Equal(message.GenerateMessage().Commands[0].Argument.Count, Control.Deserialize(message.GenerateMessage().Serialize()).Commands[0].Argument.Count);
        }

        private static Device Response(string returnValues)
        {
            // Wraps the given return values in a successful Response whose Return ID selects the
            // typed response class.
            return Device.Deserialize(
                "<Device ID=\"X\" xmlns=\"http://www.dalrizo.no/RTOutSchema\"><Response><Return ID=\"201\"><Success>true</Success><Info>ok</Info>" +
                "<ReturnValues>" + returnValues + "</ReturnValues></Return></Response></Device>");
        }

        [Fact]
        public void ResponseDeviceIsParsedIntoTypedResponse()
        {
            var response = (GetRecorderStatusResponseMessage)ResponseMessageFactory.CreateResponseMessage(Response(
                "<ReturnValue ID=\"0\" Type=\"VT_I4\">3</ReturnValue>" +
                "<ReturnValue ID=\"1\" Type=\"VT_DATE\">2021-03-04T05:06:07.000Z</ReturnValue>" +
                "<ReturnValue ID=\"3\" Type=\"VT_R8\">600.5</ReturnValue>" +
                "<ReturnValue ID=\"5\" Type=\"VT_ARRAY|VT_BSTR\">Fast;Slow</ReturnValue>" +
                "<ReturnValue ID=\"6\" Type=\"VT_R8\">60</ReturnValue>" +
                "<ReturnValue ID=\"7\" Type=\"VT_BOOL\">1</ReturnValue>" +
                "<ReturnValue ID=\"9\" Type=\"VT_ARRAY|VT_R8\">60;600</ReturnValue>"));

            // ValidResponseDetails serves as the failure message, so a failed parse shows its
            // reason.
            Assert.True(response.ValidResponse, response.ValidResponseDetails);
            Assert.Equal(ERecorderStatus.Armed, response.RecorderStatus);
            Assert.Equal(new DateTime(2021, 3, 4, 5, 6, 7, DateTimeKind.Utc), response.StartTime.ToUniversalTime());
            Assert.Equal(600.5, response.Interval);
            // Array values are split on semicolons.
            Assert.Equal(new[] { "Fast", "Slow" }, response.ScriptNames);
            // The VT_BOOL value 1 reads as true.
            Assert.True(response.DecimalIntervalSupport);
            Assert.Equal(new[] { 60.0, 600.0 }, response.DefaultIntervalValues);
            Assert.Equal(-1, response.SelectedScriptIndex);
            Assert.Equal(ERecorderTimingMethod.FixedInterval, response.TimingMethod);
        }

        /// <summary>
        /// The first case omits ID 3, which the full response carries. The second sends text that
        /// is not a VT_R8.
        /// </summary>
        [Theory]
        [InlineData("<ReturnValue ID=\"0\" Type=\"VT_I4\">1</ReturnValue><ReturnValue ID=\"6\" Type=\"VT_R8\">60</ReturnValue>")]
        [InlineData("<ReturnValue ID=\"0\" Type=\"VT_I4\">1</ReturnValue><ReturnValue ID=\"3\" Type=\"VT_R8\">often</ReturnValue><ReturnValue ID=\"6\" Type=\"VT_R8\">60</ReturnValue>")]
        public void ResponseWithMissingOrBadRequiredValueIsNotValid(string returnValues)
        {
            var response = ResponseMessageFactory.CreateResponseMessage(Response(returnValues));

            Assert.IsType<GetRecorderStatusResponseMessage>(response);
            // The device reported success, yet the parse fails, so Success stays true while
            // ValidResponse is false.
            Assert.True(response.Success);
            Assert.False(response.ValidResponse);
            Assert.StartsWith("The device response was not on the expected format", response.ValidResponseDetails);
        }

        [Fact]
        public void NotificationDeviceIsParsedIntoTypedNotification()
        {
            var device = Device.Deserialize(
                "<Device ID=\"X\" xmlns=\"http://www.dalrizo.no/RTOutSchema\"><Notifications>" +
                "<Notification ID=\"100\" Descr=\"Power up\"><Info>restart</Info><Level>1</Level><NotificationValues>" +
                "<NotificationValue ID=\"0\" Type=\"VT_I4\">1</NotificationValue><NotificationValue ID=\"1\" Type=\"VT_BOOL\">0</NotificationValue>" +
                "</NotificationValues></Notification></Notifications></Device>");

            // Notification ID 100 yields the power-up type.
            var notification = Assert.IsType<PowerUpNotificationMessage>(NotificationMessageFactory.CreateNotificationMessage(device));

            Assert.Equal(ENotificationType.PowerUp, notification.NotificationType);
            Assert.Equal((ENotificationLevel)1, notification.NotificationLevel);
            Assert.Equal("restart", notification.NotificationInfo);
            // Value 0 as 1 gives ManualReset, and value 1 as VT_BOOL 0 makes DeviceReady false.
            Assert.Equal(EPowerUpReason.ManualReset, notification.PowerUpReason);
            Assert.False(notification.DeviceReady);
            // The dictionary is keyed by value ID and holds the raw text.
            Assert.Equal("1", notification.GetNotificationValuesDictionary()[0].Value);
        }
    }
}
