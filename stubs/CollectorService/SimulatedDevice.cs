// Stand-in for the realtime collector service (a server that commands instruments, not in this
// repository): the instrument behind one connection. It answers the control command
// GetSystemStatus with its clock and the data transfer command GetDataSessions with no sessions;
// it knows no other command.
using System;
using System.Collections.Generic;
using System.Globalization;
using DALRIZO.Realtime.ClientInterface;
using DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl;
using DALRIZO.Realtime.RTControlSchema;
using DALRIZO.Realtime.RTDataTransferSchema;
using DALRIZO.Realtime.RTOutSchema;

namespace CollectorService
{
  internal sealed class SimulatedDevice
  {
    private readonly string m_DeviceId;

    public SimulatedDevice(string deviceId)
    {
      m_DeviceId = deviceId;
    }

    /// <summary>
    /// Carries out the command of an RTControl message and gives the RTOut reply, or null when the
    /// device does not know the command.
    /// </summary>
    public Device Execute(Control control)
    {
      var command = control.Commands[0];
      if ((ECommandType)command.ID != ECommandType.GetSystemStatus)
      {
        return null;
      }
      var values = new List<ReturnValue>
                     {
                       new ReturnValue(0, "System Time", "VT_DATE", DateTime.UtcNow.ToString(Protocol.XmlDateTimeFormat, CultureInfo.InvariantCulture)),
                       new ReturnValue(1, "System Operator Mode", "VT_I2", ((int)ESystemOperatorMode.Normal).ToString(CultureInfo.InvariantCulture))
                     };
      var result = new ResponseReturn { ID = command.ID, Success = true, ReturnValues = values };

      return new Device
               {
                 ID = m_DeviceId,
                 Time = DateTime.UtcNow,
                 Response = new Response { ID = control.ID, Return = new List<ResponseReturn> { result } }
               };
    }

    /// <summary>
    /// Answers a data transfer command, or gives null when the device does not know it.
    /// </summary>
    public SdtResponse Execute(SdtCommand command)
    {
      if (command.Command != (int)EDataTransferCommand.GetDataSessions)
      {
        return null;
      }
      return new SdtResponse
               {
                 ID = command.ID,
                 Time = DateTime.UtcNow,
                 Success = true,
                 Descr = command.Descr,
                 Sessions = new List<SdtResponseSession>()
               };
    }
  }
}
