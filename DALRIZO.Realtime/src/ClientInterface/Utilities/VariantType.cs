using System;

namespace DALRIZO.Realtime.ClientInterface.Utilities
{
  /// <summary>
  /// Enumeration of VARIANT type tags for RTConfig values
  /// </summary>
  /// <remarks>DON'T MAKE INTO AN ENUM, SINCE SOME VALUES ARE COMPOSITE SO IT CANN'T BE SUPPORTED (thus done in this manner)</remarks>
  public static class VariantType
  {
    /// <summary>
    /// Sizeof(VARIANT_BOOL) type tag
    /// </summary>
    public const string BOOL = "VT_BOOL";
    /// <summary>
    /// An array of VT_BOOL type tags
    /// </summary>
    public const string BOOL_ARRAY = "VT_ARRAY|VT_BOOL";
    /// <summary>
    /// Byte type tag
    /// </summary>
    public const string UI1 = "VT_UI1";
    /// <summary>
    /// An array of VT_UI1 type tags
    /// </summary>
    public const string UI1_ARRAY = "VT_ARRAY|VT_UI1";
    /// <summary>
    /// signed char type tag
    /// </summary>
    public const string I1 = "VT_I1";
    /// <summary>
    /// An array of VT_I1 type tags
    /// </summary>
    public const string I1_ARRAY = "VT_ARRAY|VT_I1";
    /// <summary>
    /// Unsigned short value type tag
    /// </summary>
    public const string UI2 = "VT_UI2";
    /// <summary>
    /// An array of VT_UI2 type tags
    /// </summary>
    public const string UI2_ARRAY = "VT_ARRAY|VT_UI2";
    /// <summary>
    /// Signed short value type tag
    /// </summary>
    public const string I2 = "VT_I2";
    /// <summary>
    /// An array of VT_I2 type tags
    /// </summary>
    public const string I2_ARRAY = "VT_ARRAY|VT_I2";
    /// <summary>
    /// Unsigned long value type tag
    /// </summary>
    public const string UI4 = "VT_UI4";
    /// <summary>
    /// An array of VT_UI4 type tags
    /// </summary>
    public const string UI4_ARRAY = "VT_ARRAY|VT_UI4";
    /// <summary>
    /// Signed long value type tag
    /// </summary>
    public const string I4 = "VT_I4";
    /// <summary>
    /// An array of VT_I4 type tags
    /// </summary>
    public const string I4_ARRAY = "VT_ARRAY|VT_I4";
    /// <summary>
    /// 4 byte (single precision) float value type tag
    /// </summary>
    public const string R4 = "VT_R4";
    /// <summary>
    /// An array of VT_R4 type tags
    /// </summary>
    public const string R4_ARRAY = "VT_ARRAY|VT_R4";
    /// <summary>
    /// 8 byte (double precision) float value type tag
    /// </summary>
    public const string R8 = "VT_R8";
    /// <summary>
    /// An array of VT_R8 type tags
    /// </summary>
    public const string R8_ARRAY = "VT_ARRAY|VT_R8";
    /// <summary>
    /// Null terminated string (up to 2GB in length) type tag
    /// </summary>
    public const string BSTR = "VT_BSTR";
    /// <summary>
    /// An array of VT_BSTR type tags
    /// </summary>
    public const string BSTR_ARRAY = "VT_ARRAY|VT_BSTR";
    /// <summary>
    /// Date type tag
    /// </summary>
    public const string DATE = "VT_DATE";
    /// <summary>
    /// An array of VT_DATE type tags
    /// </summary>
    public const string DATE_ARRAY = "VT_ARRAY|VT_DATE";
  }
}
