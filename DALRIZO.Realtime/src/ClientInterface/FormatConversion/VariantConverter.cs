/*
 * Maps variant type names to the four supported EVariantType values, and those values to new
 * VariantValue objects and default value strings. GetVariantType treats the scalar and array forms
 * of a name as the same element type, with VT_ARRAY in either position. Its result therefore does
 * not say whether the value was an array. CreateVariantValue and GetDefaultVariantValue accept the
 * same four types and throw ArgumentOutOfRangeException for anything else.
 */
using System;
using System.Linq;

namespace DALRIZO.Realtime.ClientInterface.FormatConversion
{
    /// <summary>
    /// 
    /// </summary>
    internal static class VariantConverter
    {
        /// <summary>
        /// 
        /// </summary>
        /// <param name="variantType"></param>
        /// <returns></returns>
        internal static VariantValue CreateVariantValue(EVariantType variantType)
        {
            switch (variantType)
            {
                // Each call returns a fresh instance, so callers never share one parsed value.
                case EVariantType.VT_I2: return new VT_I2();
                case EVariantType.VT_I4: return new VT_I4();
                case EVariantType.VT_R4: return new VT_R4();
                case EVariantType.VT_R8: return new VT_R8();
                default:
                    throw new ArgumentOutOfRangeException("variantType", "Invalid variant type: '" + variantType + "'.");
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="vtType"></param>
        /// <returns></returns>
        internal static EVariantType GetVariantType(String vtType)
        {
            // Only space characters are removed, and matching is case-sensitive. For example,
            // "VT_ARRAY | VT_R8" becomes "VT_ARRAY|VT_R8" and maps to VT_R8, while "vt_r8" is
            // rejected. A null vtType throws before the switch.
            vtType = vtType.Replace(" ", ""); // Strip all spaces from the specified variant type

            EVariantType type;

            switch (vtType)
            {
                case "VT_I2":
                case "VT_ARRAY|VT_I2":  // array of long
                case "VT_I2|VT_ARRAY":
                    type = EVariantType.VT_I2;
                    break;

                case "VT_I4":
                case "VT_ARRAY|VT_I4":  // array of long
                case "VT_I4|VT_ARRAY":
                    type = EVariantType.VT_I4;
                    break;

                case "VT_R4":   // float
                case "VT_ARRAY|VT_R4":  // array of floats
                case "VT_R4|VT_ARRAY":
                    type = EVariantType.VT_R4;
                    break;

                case "VT_R8":   // double
                case "VT_ARRAY|VT_R8":  // array of doubles
                case "VT_R8|VT_ARRAY":
                    type = EVariantType.VT_R8;
                    break;

                // Names outside the four listed types, such as VT_BSTR or VT_UI4, throw here
                // rather than returning a fallback.
                default:
                    throw new ArgumentOutOfRangeException("vtType", "Invalid variant type: '" + vtType + "'.");
            }
            return type;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="variantType"></param>
        /// <returns></returns>
        internal static string GetDefaultVariantValue(EVariantType variantType)
        {
            switch (variantType)
            {
                // The defaults are invariant-format text, an integer zero for the integer types
                // and "0.0" for the floating types, presumably to suit each type's Parse.
                case EVariantType.VT_I2: return "0";
                case EVariantType.VT_I4: return "0";
                case EVariantType.VT_R4: return "0.0";
                case EVariantType.VT_R8: return "0.0";
                default:
                    throw new ArgumentOutOfRangeException("variantType", "Invalid variant type: '" + variantType + "'.");
            }
        }
    }
}
