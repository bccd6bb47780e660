namespace DALRIZO.Realtime.ClientInterface.FormatConversion.Seaguard
{
  using System;
  using System.IO;

  /// <summary>
  /// The TimeTag (used in SeaGuard) of a record.
  /// </summary>
  public class TimeTagMark
  {
    internal TimeTagMark()
    {
    }

    internal TimeTagMark(DateTime timestamp, int filePosition)
    {
      Timestamp = timestamp;
      FilePosition = filePosition;
    }

    /// <summary>
    /// Timestamp of the associated record.
    /// </summary>
    public DateTime Timestamp { get; private set; }

    /// <summary>
    /// Zero based offset from file start of associated record.
    /// </summary>
    public int FilePosition { get; private set; }

    /// <summary>
    /// TimeTag index (1st index = 0).
    /// </summary> 
    public int FileIndex { get; private set; }

    /// <summary>The length of a serialized TimeTagMark object in bytes.</summary>
    public static int SerializedLength { get { return 16; } }

    internal void Read(BinaryReader reader)
    {
      // The timestamp is stored as an OLE Automation date, a double counting days, so the 8-byte
      // double plus two 4-byte integers give the 16 bytes of SerializedLength.
      Timestamp = DateTime.FromOADate(reader.ReadDouble());
      FilePosition = reader.ReadInt32();
      FileIndex = reader.ReadInt32();
    }

    internal void Write(BinaryWriter writer)
    {
      // Fields must be written in the same order Read consumes them: timestamp, file position,
      // file index.
      writer.Write(Timestamp.ToOADate());
      writer.Write(FilePosition);
      writer.Write(FileIndex);
    }
  }
}
