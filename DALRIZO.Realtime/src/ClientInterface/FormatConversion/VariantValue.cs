/*
 * Abstract contract for variant values that convert between text, binary streams and double.
 */
using System.IO;

namespace DALRIZO.Realtime.ClientInterface.FormatConversion
{
  /// <summary>
  /// Base class for variant values.
  /// </summary>
  public abstract class VariantValue
  {
    #region Public member functions

    public abstract double AsDouble();

    public abstract void Read(BinaryReader reader);

    public abstract string Serialize();

    public abstract void Write(BinaryWriter writer);

    /// <summary>
    /// Returns the byte size of one parsed value; VT_R4 returns 4.
    /// </summary>
    public abstract int Parse(string value);

    #endregion
  }
}
