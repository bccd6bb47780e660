using System;
using System.Linq;

namespace DALRIZO.Realtime.ClientInterface.FormatConversion.Rdcp600
{
  /// <summary>
  /// RDCP 600 Sensor types
  /// </summary>
  public enum ERdcpSensorType
  {
    /// <summary>
    /// Platform - device or platform metdata (n/a)
    /// </summary>
    Platform=0,

    /// <summary>
    /// Instrument status (Always MSU21 v12 - Status Flags)
    /// </summary>
    InstrumentStatus=1, 
    
    /// <summary>
    /// Compass/tilt sensor (Always MSU21 v32)
    /// </summary>
    CompassTilt=2,

    /// <summary>
    /// Pressure sensor (Always MCP05)
    /// </summary>
    Pressure=3,

    /// <summary>
    /// Temperature sensor - *can be one of several
    /// * MSU21 v12 (Recorders with CaseTemperature addon)
    /// * MCP05
    /// * MCP21
    /// * Temperature sensor on MSU21 v12 (O-clean)
    /// * MT30 (Server ambient temperature)
    /// </summary>
    Temperature=4,

    /// <summary>
    /// Derived sensors
    /// </summary>
    DerivedParameters=5, 
    
    /// <summary>
    /// Pressure based wave from MCP05
    /// </summary>
    PressureBasedWave=6,
    
    /// <summary>
    /// Add-on sensors 
    /// </summary>
    AddOnSensors=7, 

    /// <summary>
    /// Surface cell
    /// </summary>
    SurfaceCell=8,
    /// <summary>
    /// Profiler
    /// </summary>
    Profiler=9
  }
}
