/*
 * Drives the in-process duplex client against an in-process collector service. The service
 * publishes data, notifications and errors for one connection and answers control and data
 * transfer messages, and the client turns each of these into an event. The constructor adds a
 * connection and builds a client whose handlers collect data values and error texts into the
 * shared lists. The tests assert on those lists right after each call, with no waiting. xUnit
 * builds a new instance for each test, so every test starts with a fresh service, connection and
 * empty lists.
 */
using System;
using System.Collections.Generic;
using CollectorService;
using DALRIZO.Realtime.ClientInterface.Clients;
using DALRIZO.Realtime.ClientInterface.DataContracts;
using DALRIZO.Realtime.ClientInterface.DataContracts.DataTransfer;
using DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl;
using DALRIZO.Realtime.ClientInterface.DataContracts.Notifications;
using DALRIZO.Realtime.RTOutSchema;
using Xunit;

namespace DALRIZO.Realtime.Client.Tests
{
    public class InProcessDuplexClientTests
    {
        private readonly InProcessCollectorService m_Service = new InProcessCollectorService();
        private readonly ConnectionInfo m_Connection;
        private readonly InProcessDuplexClient m_Client;
        private readonly List<string> m_Values = new List<string>();
        private readonly List<string> m_Errors = new List<string>();

        public InProcessDuplexClientTests()
        {
            m_Connection = m_Service.AddConnection("Test", "Simulated instrument");
            m_Client = CreateClient(m_Connection);
        }

        private InProcessDuplexClient CreateClient(ConnectionInfo connection)
        {
            var client = new InProcessDuplexClient(connection, new ClientSettings("Tests", null), m_Service);
            // Takes the value of the first point of the first sensor in the first record, which is
            // the shape Record builds.
            client.NewDataMessage += (s, e) => m_Values.Add(e.DataMessage.Deserialize().Data[0].SensorData[0].Parameters.Point[0].Value);
            client.DeviceControlError += (s, e) => m_Errors.Add(e.ErrorMessage);
            // Both error events feed one list, so control and transfer failures are counted
            // together.
            client.DataTransferError += (s, e) => m_Errors.Add(e.ErrorMessage);
            return client;
        }

        /// <summary>
        /// Builds the smallest device the data handler can read: one record, one sensor and one
        /// parameter holding the value.
        /// </summary>
        internal static Device Record(string value)
        {
            var point = new Parameter { ID = "1", Descr = "Temperature", Value = value };
            var sensor = new SensorData { ID = "1", Parameters = new Parameters { Point = new List<Parameter> { point } } };
            return new Device { ID = "1", Data = new List<Data> { new Data { RecordNumber = 1, SensorData = new List<SensorData> { sensor } } } };
        }

        [Fact]
        public void ConnectReceiveAndSendRoundTrip()
        {
            var statuses = new List<string>();
            ResponseMessage raised = null;
            m_Client.RemoteStatusUpdate += (s, e) => statuses.Add(e.Status);
            m_Client.NewResponseMessage += (s, e) => raised = e.ResponseMessage;

            m_Client.Connect();
            m_Service.PublishData(m_Connection.ConnectionId, Record("12.5"));
            // The record was already delivered here, since m_Values is checked below without any
            // wait.
            var response = m_Client.SendControlMessage(new GetSystemStatusControlMessage());

            Assert.Equal(new[] { "12.5" }, m_Values);
            var status = Assert.IsType<GetSystemStatusResponseMessage>(response);
            Assert.Same(response, raised);
            Assert.True(status.Success && status.ValidResponse);
            Assert.Equal((int)ECommandType.GetSystemStatus, status.CommandId);
            // A window of one minute either side of now accepts the service clock without
            // depending on exact timing.
            Assert.InRange(status.SystemTime, DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow.AddMinutes(1));
            // Connect raises exactly one status update.
            Assert.Single(statuses);
            Assert.Empty(m_Errors);
        }

        [Fact]
        public void NotificationAndErrorMessagesRaiseEvents()
        {
            NotificationMessage notification = null;
            ErrorMessage error = null;
            m_Client.NewNotificationMessage += (s, e) => notification = e.NotificationMessage;
            m_Client.NewErrorMessage += (s, e) => error = e.ErrorMessage;
            m_Client.Connect();

            // The power-up reason travels as value 0: an EPowerUpReason integer written as text.
            var reason = new NotificationValue { ID = 0, Type = "VT_I4", Value = ((int)EPowerUpReason.ManualReset).ToString() };
            var powerUp = new Notification { ID = (int)ENotificationType.PowerUp, NotificationValues = new List<NotificationValue> { reason } };
            m_Service.PublishNotification(m_Connection.ConnectionId, new Device { ID = "1", Notifications = new List<Notification> { powerUp } });
            m_Service.PublishError(m_Connection.ConnectionId, EMessageErrorCode.ChecksumError, "Bad checksum");

            Assert.Equal(EPowerUpReason.ManualReset, Assert.IsType<PowerUpNotificationMessage>(notification).PowerUpReason);
            Assert.Equal(EMessageErrorCode.ChecksumError, error.ErrorCode);
            Assert.Equal("Bad checksum", error.Description);
        }

        [Fact]
        public void SendDataTransferMessageRaisesTheResponse()
        {
            DataTransferResponseMessage raised = null;
            m_Client.NewDataTransferMessage += (s, e) => raised = e.ResponseMessage;
            m_Client.Connect();

            var message = new GetSessionsDataTransferMessage();
            var response = m_Client.SendDataTransferMessage(message);

            Assert.Same(response, raised);
            Assert.True(response.Success);
            Assert.Equal(message.MessageId, response.MessageId);
            // Sending stamps the message with the client's connection id, which is compared here
            // as text.
            Assert.Equal(m_Connection.ConnectionId, message.ConnectionId.ToString());
        }

        [Fact]
        public void NoEventsArriveAfterDisconnect()
        {
            m_Client.Connect();
            m_Service.PublishData(m_Connection.ConnectionId, Record("1"));
            m_Client.Disconnect();
            // This record is published after the disconnect and must not reach the handler.
            m_Service.PublishData(m_Connection.ConnectionId, Record("2"));

            Assert.Equal(new[] { "1" }, m_Values);
            // Disconnect also clears the remote client id.
            Assert.Null(m_Client.RemoteClientId);
        }

        [Fact]
        public void ServiceFaultsAreRaisedAsDeviceControlErrors()
        {
            m_Client.Connect();

            Assert.Null(m_Client.SendControlMessage(new SystemResetControlMessage()));
            Assert.Null(m_Client.SendDataTransferMessage(new GetSessionRecordsDataTransferMessage("1", 1, 2)));
            // Both failed sends return null, and the two failures leave two error entries in
            // total.
            Assert.Equal(2, m_Errors.Count);
        }
    }
}
