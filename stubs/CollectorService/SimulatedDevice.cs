// Stand-in for the realtime collector service (a server that commands instruments, not in this
// repository): the instrument behind one connection, answering the control and data transfer
// commands from a small recorder state.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DALRIZO.Realtime.ClientInterface;
using DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl;
using DALRIZO.Realtime.RTControlSchema;
using DALRIZO.Realtime.RTDataTransferSchema;
using DALRIZO.Realtime.RTOutSchema;

namespace CollectorService
{
  internal sealed class SimulatedDevice
  {
    private const double MinimumInterval = 1;

    private readonly string m_DeviceId;
    private readonly List<SdtResponseSession> m_Sessions = new List<SdtResponseSession>();
    private ERecorderStatus m_RecorderStatus = ERecorderStatus.Stopped;
    private DateTime m_RecorderStartTime;
    private double m_RecorderInterval = 60;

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
      var result = new ResponseReturn { ID = command.ID, Success = true, ReturnValues = new List<ReturnValue>() };
      var values = result.ReturnValues;

      switch ((ECommandType)command.ID)
      {
        case ECommandType.GetSystemStatus:
          values.Add(new ReturnValue(0, "System Time", "VT_DATE", FormatDate(DateTime.UtcNow)));
          values.Add(new ReturnValue(1, "System Operator Mode", "VT_I2", ((int)ESystemOperatorMode.Normal).ToString(CultureInfo.InvariantCulture)));
          break;

        case ECommandType.GetRecorderStatus:
          values.Add(StatusValue());
          if (m_RecorderStatus == ERecorderStatus.Recording)
          {
            values.Add(new ReturnValue(1, "Start Time", "VT_DATE", FormatDate(m_RecorderStartTime)));
          }
          values.Add(new ReturnValue(3, "Recorder Interval", "VT_R4", m_RecorderInterval.ToString(CultureInfo.InvariantCulture)));
          values.Add(new ReturnValue(6, "Recorder Interval Limit", "VT_R4", MinimumInterval.ToString(CultureInfo.InvariantCulture)));
          break;

        case ECommandType.StartRecorder:
          if (m_RecorderStatus == ERecorderStatus.Recording)
          {
            result.Success = false;
            result.Info = "The recorder is already running.";
            break;
          }
          var arguments = command.Argument ?? new List<CommandArgument>();
          var startTime = arguments.FirstOrDefault(a => a.ID == 0);
          var interval = arguments.FirstOrDefault(a => a.ID == 2);
          m_RecorderStartTime = startTime != null
                                  ? DateTime.Parse(startTime.Value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal)
                                  : DateTime.UtcNow;
          if (interval != null)
          {
            m_RecorderInterval = Math.Max(MinimumInterval, double.Parse(interval.Value, CultureInfo.InvariantCulture));
          }
          m_RecorderStatus = ERecorderStatus.Recording;
          m_Sessions.Add(new SdtResponseSession { ID = (m_Sessions.Count + 1).ToString(CultureInfo.InvariantCulture), DateCreated = m_RecorderStartTime, IsActive = true });
          values.Add(StatusValue());
          values.Add(new ReturnValue(1, "Start Time", "VT_DATE", FormatDate(m_RecorderStartTime)));
          break;

        case ECommandType.StopRecorder:
          m_RecorderStatus = ERecorderStatus.Stopped;
          m_Sessions.ForEach(s => s.IsActive = false);
          values.Add(StatusValue());
          break;

        default:
          return null;
      }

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
                 Sessions = new List<SdtResponseSession>(m_Sessions)
               };
    }

    private ReturnValue StatusValue()
    {
      return new ReturnValue(0, "Recorder Status", "VT_I2", ((int)m_RecorderStatus).ToString(CultureInfo.InvariantCulture));
    }

    private static string FormatDate(DateTime time)
    {
      return time.ToString(Protocol.XmlDateTimeFormat, CultureInfo.InvariantCulture);
    }
  }
}
