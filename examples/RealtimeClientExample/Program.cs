/*
 * Main runs the same client sequence twice against one InProcessCollectorService: first with an
 * in-process duplex client, then over http with the client that CollectorServiceHelper creates.
 * Each run attaches event handlers, connects, has the service publish on the connected
 * connection's id, sends a control message and disconnects. The exit code is 1 when a control
 * response is missing or the polled record does not arrive within ten seconds, and 0 otherwise.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using CollectorService;
using DALRIZO.Realtime.ClientInterface.Clients;
using DALRIZO.Realtime.ClientInterface.DataContracts;
using DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl;
using DALRIZO.Realtime.ClientInterface.DataContracts.Notifications;
using DALRIZO.Realtime.ClientInterface.ServiceContracts;
using DALRIZO.Realtime.RTOutSchema;

namespace RealtimeClientExample
{
  /// <summary>
  /// Connects an InProcessDuplexClient to the collector service stand-in, receives one data record
  /// and one notification pushed by the service, sends one control message and prints what came
  /// back. Then hosts the stand-in on http, lists its connections through CollectorServiceHelper
  /// and connects the client that the helper makes for an http address, a PollClient, to the listed
  /// connection; it polls one data record and sends one control message. Arguments: [host name
  /// [port]] of the http address; by default 127.0.0.1 on a free port.
  /// </summary>
  internal static class Program
  {
    private static int Main(string[] args)
    {
      var service = new InProcessCollectorService();
      var connection = service.AddConnection("Example connection", "Simulated instrument");

      // In process the endpoint address is not used: the client calls the service object.
      using (var client = new InProcessDuplexClient(connection, new ClientSettings("RealtimeClientExample", null), service))
      {
        // The handlers are attached before Connect, so anything the service delivers once the
        // client is connected reaches them.
        client.NewDataMessage += (sender, e) => PrintRecord(client, e.DataMessage.Deserialize());
        client.NewNotificationMessage += (sender, e) => PrintNotification(client, e.NotificationMessage);
        client.RemoteStatusUpdate += (sender, e) => Console.WriteLine("Progress: " + e.Status);

        client.Connect();
        Console.WriteLine("Connected to '{0}' as client {1}", connection, client.RemoteClientId);

        // The record is published on the id of the connection the client was built for; a record
        // numbered 1 marks it as coming from this first run.
        service.PublishData(connection.ConnectionId, CreateRecord(1));
        service.PublishNotification(connection.ConnectionId, CreatePowerUpNotification());
        if (!SendControlMessage(client))
        {
          // Returning from inside the using still disposes the client.
          return 1;
        }
        client.Disconnect();
        Console.WriteLine("Disconnected");
      }

      // Arguments such as "myhost 8080" set the host and port; a port that is not a number makes
      // int.Parse throw before any host is opened.
      var host = service.OpenHttpHost(args.Length > 0 ? args[0] : "127.0.0.1", args.Length > 1 ? int.Parse(args[1], CultureInfo.InvariantCulture) : 0);
      try
      {
        // The endpoint is the host's first base address. A 200 ms poll interval fits many polls
        // into the ten-second wait below.
        var settings = new ClientSettings("RealtimeClientExample", host.BaseAddresses[0].ToString()) { CollectorServicePollInterval = TimeSpan.FromMilliseconds(200) };
        // This takes the first connection the helper reports for that endpoint.
        var listed = CollectorServiceHelper.GetConnectionInfo(settings.EndpointAddress)[0];
        Console.WriteLine("Listed at {0}: '{1}', connection {2}", settings.EndpointAddress, listed, listed.ConnectionId);
        // The data handler sets this event, so Main can wait until the polled record has arrived.
        var polled = new ManualResetEventSlim();
        using (var client = CollectorServiceHelper.CreateClient(listed, settings))
        {
          client.NewDataMessage += (sender, e) =>
            {
              PrintRecord(client, e.DataMessage.Deserialize());
              polled.Set();
            };
          client.CommunicationError += (sender, e) => Console.WriteLine("Communication error: " + e.ErrorMessage);

          client.Connect();
          Console.WriteLine("Connected to {0} as client {1}", settings.EndpointAddress, client.RemoteClientId);

          service.PublishData(listed.ConnectionId, CreateRecord(2));
          // Because of the short-circuit, the control message is sent only after the record
          // arrived in time.
          if (!polled.Wait(TimeSpan.FromSeconds(10)) || !SendControlMessage(client))
          {
            return 1;
          }
          client.Disconnect();
          Console.WriteLine("Disconnected");
        }
      }
      finally
      {
        // The host is closed on every path out of the try, including the early return of 1.
        host.Close();
      }
      return 0;
    }

    /// <summary>
    /// Each call attaches one more DeviceControlError handler to the client. The method returns
    /// false when the reply is missing or is not a GetSystemStatusResponseMessage.
    /// </summary>
    private static bool SendControlMessage(Client client)
    {
      client.DeviceControlError += (sender, e) => Console.WriteLine("Control error: " + e.ErrorMessage);
      var response = client.SendControlMessage(new GetSystemStatusControlMessage()) as GetSystemStatusResponseMessage;
      if (response == null)
      {
        return false;
      }
      Console.WriteLine("{0}: response to command {1}: success {2}, valid {3}, system time {4:u}, operator mode {5}",
                        client.GetType().Name, response.CommandId, response.Success, response.ValidResponse, response.SystemTime, response.SystemOperatorMode);
      return true;
    }

    /// <summary>
    /// Builds one device holding one data record with the given number, one sensor and one
    /// temperature parameter; the times are UTC.
    /// </summary>
    private static Device CreateRecord(int recordNumber)
    {
      var point = new Parameter { ID = "1", Descr = "Temperature", Unit = "DegC", Value = "12.5" };
      var sensor = new SensorData { ID = "1", Descr = "Temperature sensor", Parameters = new Parameters { Point = new List<Parameter> { point } } };
      return new Device
               {
                 ID = "1",
                 Time = DateTime.UtcNow,
                 Data = new List<Data> { new Data { Time = DateTime.UtcNow, RecordNumber = recordNumber, SensorData = new List<SensorData> { sensor } } }
               };
    }

    /// <summary>
    /// The device's notification that it was powered up: reason (value 0) and ready flag (value 1).
    /// </summary>
    private static Device CreatePowerUpNotification()
    {
      // The reason value is the enum's integer, written with the invariant culture, so the text
      // does not depend on the machine's culture.
      var values = new List<NotificationValue>
                     {
                       new NotificationValue { ID = 0, Type = "VT_I4", Descr = "Power Up Reason", Value = ((int)EPowerUpReason.ManualReset).ToString(CultureInfo.InvariantCulture) },
                       new NotificationValue { ID = 1, Type = "VT_BOOL", Descr = "Device Ready", Value = "1" }
                     };
      var notification = new Notification { ID = (int)ENotificationType.PowerUp, Descr = "Power up", Time = DateTime.UtcNow, NotificationValues = values };
      return new Device { ID = "1", Time = DateTime.UtcNow, Notifications = new List<Notification> { notification } };
    }

    private static void PrintRecord(Client client, Device device)
    {
      foreach (var data in device.Data)
      {
        foreach (var sensor in data.SensorData)
        {
          foreach (var point in sensor.Parameters.Point)
          {
            Console.WriteLine("{0}: data record {1}: {2} {3} = {4} {5}", client.GetType().Name,
                              data.RecordNumber.ToString(CultureInfo.InvariantCulture), sensor.Descr, point.Descr, point.Value, point.Unit);
          }
        }
      }
    }

    private static void PrintNotification(Client client, NotificationMessage message)
    {
      // Only a PowerUpNotificationMessage has a reason and a ready flag; any other notification
      // prints "-" for both.
      var powerUp = message as PowerUpNotificationMessage;
      Console.WriteLine("{0}: notification {1} '{2}': reason {3}, device ready {4}", client.GetType().Name, message.NotificationType, message.NotificationDescription,
                        powerUp == null ? "-" : powerUp.PowerUpReason.ToString(), powerUp == null ? "-" : powerUp.DeviceReady.ToString());
    }
  }
}
