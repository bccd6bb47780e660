/*
 * Runs a full round trip over HTTP on loopback. An in-process collector service hosts an endpoint,
 * and the helper discovers its one connection and creates a client for it. The test then waits for
 * a published record to arrive through polling before it sends a control message. The host is
 * closed in finally and the client is disposed by using, whatever the asserts do.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using CollectorService;
using DALRIZO.Realtime.ClientInterface.Clients;
using DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl;
using DALRIZO.Realtime.ClientInterface.ServiceContracts;
using Xunit;

namespace DALRIZO.Realtime.Client.Tests
{
    public class PollClientTests
    {
        [Fact]
        public void PollsDataAndSendsControlMessageOverHttpOnLoopback()
        {
            var service = new InProcessCollectorService();
            service.AddConnection("Test", "Simulated instrument");
            // Port 0 is passed, and the address in use is read back from BaseAddresses below.
            var host = service.OpenHttpHost("127.0.0.1", 0);
            try
            {
                // Under Mono the first request of the test host takes seconds; a longer send timeout
                // keeps a slow machine from failing the test, and still bounds every service call.
                CollectorServiceHelper.CollectorServiceSettings.SendTimeout = TimeSpan.FromSeconds(30);
                // A 100 ms poll interval keeps the wait for the published record short.
                var settings = new ClientSettings("Tests", host.BaseAddresses[0].ToString()) { CollectorServicePollInterval = TimeSpan.FromMilliseconds(100) };
                // A BlockingCollection lets this thread wait, with a timeout, for values added by
                // the polling client.
                var values = new BlockingCollection<string>();
                var errors = new List<string>();
                var connection = CollectorServiceHelper.GetConnectionInfo(settings.EndpointAddress).Single();
                Assert.Equal("Test", connection.ConnectionName);
                using (var client = CollectorServiceHelper.CreateClient(connection, settings))
                {
                    client.NewDataMessage += (s, e) => values.Add(e.DataMessage.Deserialize().Data[0].SensorData[0].Parameters.Point[0].Value);
                    client.CommunicationError += (s, e) => errors.Add(e.ErrorMessage);
                    client.DeviceControlError += (s, e) => errors.Add(e.ErrorMessage);
                    // The helper picked the polling client for these settings.
                    Assert.IsType<PollClient>(client);

                    client.Connect();
                    service.PublishData(connection.ConnectionId, InProcessDuplexClientTests.Record("12.5"));

                    // Every wait is bounded: the poll by this wait, the service calls by the send timeout.
                    string value;
                    Assert.True(values.TryTake(out value, TimeSpan.FromSeconds(30)), "No data record was polled.");
                    Assert.Equal("12.5", value);
                    var response = Assert.IsType<GetSystemStatusResponseMessage>(client.SendControlMessage(new GetSystemStatusControlMessage()));
                    Assert.True(response.Success && response.ValidResponse);
                    client.Disconnect();
                    // Disconnect clears the remote client id.
                    Assert.Null(client.RemoteClientId);
                    Assert.Empty(errors);
                }
            }
            finally
            {
                host.Close();
            }
        }
    }
}
