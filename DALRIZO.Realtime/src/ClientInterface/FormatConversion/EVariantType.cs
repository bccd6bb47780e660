/*
 * Explicit values 2 to 5; no member is 0, so a default field matches no name.
 */
namespace DALRIZO.Realtime.ClientInterface.FormatConversion
{
  public enum EVariantType
  {
    VT_I2 = 2,
    VT_I4 = 3,
    VT_R4 = 4, 
    VT_R8 = 5
  }
}
