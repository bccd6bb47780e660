using System;
using System.Collections.Generic;
using System.Globalization;
using CollectorService;
using DALRIZO.Realtime.ClientInterface.Clients;
using DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl;
using DALRIZO.Realtime.RTOutSchema;

namespace RealtimeClientExample
{
  /// <summary>
  /// Connects an InProcessDuplexClient to the in-process collector service stand-in, receives one
  /// data record pushed by the service, sends one control message and prints what came back.
  /// </summary>
  internal static class Program
  {
    private static int Main()
    {
      var service = new InProcessCollectorService();
      var connection = service.AddConnection("Example connection", "Simulated instrument");

      // In process the endpoint address is not used: the client calls the service object.
      using (var client = new InProcessDuplexClient(connection, new ClientSettings("RealtimeClientExample", null), service))
      {
        client.NewDataMessage += (sender, e) => PrintRecord(e.DataMessage.Deserialize());
        client.RemoteStatusUpdate += (sender, e) => Console.WriteLine("Progress: " + e.Status);
        client.DeviceControlError += (sender, e) => Console.WriteLine("Control error: " + e.ErrorMessage);

        client.Connect();
        Console.WriteLine("Connected to '{0}' as client {1}", connection, client.RemoteClientId);

        service.PublishData(connection.ConnectionId, CreateRecord());

        var response = client.SendControlMessage(new GetSystemStatusControlMessage()) as GetSystemStatusResponseMessage;
        if (response == null)
        {
          return 1;
        }
        Console.WriteLine("Response to command {0}: success {1}, valid {2}, system time {3:u}, operator mode {4}",
                          response.CommandId, response.Success, response.ValidResponse, response.SystemTime, response.SystemOperatorMode);

        client.Disconnect();
        Console.WriteLine("Disconnected");
      }
      return 0;
    }

    private static Device CreateRecord()
    {
      var point = new Parameter { ID = "1", Descr = "Temperature", Unit = "DegC", Value = "12.5" };
      var sensor = new SensorData { ID = "1", Descr = "Temperature sensor", Parameters = new Parameters { Point = new List<Parameter> { point } } };
      return new Device
               {
                 ID = "1",
                 Time = DateTime.UtcNow,
                 Data = new List<Data> { new Data { Time = DateTime.UtcNow, RecordNumber = 1, SensorData = new List<SensorData> { sensor } } }
               };
    }

    private static void PrintRecord(Device device)
    {
      foreach (var data in device.Data)
      {
        foreach (var sensor in data.SensorData)
        {
          foreach (var point in sensor.Parameters.Point)
          {
            Console.WriteLine("Data record {0}: {1} {2} = {3} {4}",
                              data.RecordNumber.ToString(CultureInfo.InvariantCulture), sensor.Descr, point.Descr, point.Value, point.Unit);
          }
        }
      }
    }
  }
}
