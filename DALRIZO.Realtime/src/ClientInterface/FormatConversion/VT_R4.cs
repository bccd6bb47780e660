using System.Globalization;
using System.IO;

namespace DALRIZO.Realtime.ClientInterface.FormatConversion
{
  /// <summary>
  /// Represents a 4-byte floating point variant value.
  /// </summary>
  public class VT_R4 : VariantValue
  {
    #region Properties

    /// <summary>
    /// The value.
    /// </summary>
    public float Value { get; private set; }

    #endregion

    #region Public member functions

    public override int Parse(string value)
    {
      // The invariant culture makes "1.5" parse the same on every machine; a comma as decimal
      // separator is not accepted.
      Value = float.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);
      // Four bytes, matching what ReadSingle and Write(float) use.
      return 4; // Return the size of one value
    }

    public override void Read(BinaryReader reader)
    {
      Value = reader.ReadSingle();
    }

    public override string Serialize()
    {
      return Value.ToString(CultureInfo.InvariantCulture);
    }


    public override double AsDouble()
    {
      return Value;
    }


    public override void Write(BinaryWriter writer)
    {
      writer.Write(Value);
    }

    #endregion
  }
}
