namespace DALRIZO.Realtime.ClientInterface.FormatConversion.Rdcp600
{
  using System;
  using System.IO;


  /// <summary>
  /// Configuration of an RDCP 600 Compass Tilt sensor.
  /// </summary>
  [CLSCompliant(false)]
  public class CompTiltConfig
  {
    /// <summary>
    /// True if a Comp Tilt sensor is available.
    /// </summary>
    public bool CompTiltAvailable { get; private set; }

    /// <summary>
    /// Index of parameter that holds pitch of the Comp Tilt sensor. Range: [1;120].
    /// </summary>
    public ushort IndexPitchParamId { get; private set; }

    /// <summary>
    /// Index of parameter that holds roll of the Comp Tilt sensor. Range: [1;120].
    /// </summary>
    public ushort IndexRollParamId { get; private set; }

    /// <summary>
    /// Index of parameter that holds heading of the Comp Tilt sensor. Range: [1;120].
    /// </summary>
    public ushort IndexHeadingParamId { get; private set; }

    internal void Read(BinaryReader reader)
    {
      // Only a byte equal to 1 counts as available; any other value, including 2, reads as false.
      CompTiltAvailable = reader.Read_BYTE() == 1;
      // The three indices follow the flag in the order pitch, roll, heading, so the record is 7
      // bytes; reordering these reads shifts every field.
      IndexPitchParamId = reader.Read_WORD();
      IndexRollParamId = reader.Read_WORD();
      IndexHeadingParamId = reader.Read_WORD();
    }
  }
}
