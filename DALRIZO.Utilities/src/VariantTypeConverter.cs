/*
 * Translates in both directions between variant type codes written as text and the matching .NET
 * scalar and array types. A code is a VT_ name, optionally combined with VT_ARRAY through '|'.
 * VariantToType accepts either order of the two names and any spacing. TypeToVariant writes the
 * "VT_ARRAY | VT_X" form, which VariantToType reads back to the same type, so every listed type
 * round-trips. Both methods return null for anything outside the table.
 */
using System;

namespace DALRIZO.Utilities
{
    public static class VariantTypeConverter
    {
        /// <summary>
        /// Converts a Variant type value VT_XXX to a .NET Type.
        /// </summary>
        public static Type VariantToType(string szVtType)
        {
            // Stays null when no case matches; TypeValidator.Test treats a null type as valid.
            Type type = null;

            // Removing every space lets "VT_ARRAY | VT_I4" and "VT_ARRAY|VT_I4" reach the same
            // case. Matching stays case-sensitive, so "vt_i4" yields null, and a null argument
            // throws NullReferenceException here.
            szVtType = szVtType.Replace(" ", "");

            switch (szVtType)
            {
                case "VT_BOOL":
                    type = typeof(bool);
                    break;
                // The concatenations are compile-time constants, so this label is just the literal
                // "VT_ARRAY|VT_BOOL". Both flag orders are listed because the order in the text
                // can vary.
                case "VT_ARRAY" + "|" + "VT_BOOL":
                case "VT_BOOL" + "|" + "VT_ARRAY":
                    type = typeof(bool[]);
                    break;
                // The U marks unsigned: VT_UI1 maps to byte and VT_I1 to sbyte, and the 2 and 4
                // codes follow the same pattern.
                case "VT_UI1":
                    type = typeof(byte);
                    break;
                case "VT_ARRAY" + "|" + "VT_UI1":
                case "VT_UI1" + "|" + "VT_ARRAY":
                    type = typeof(byte[]);
                    break;
                case "VT_I1":
                    type = typeof(sbyte);
                    break;
                case "VT_ARRAY" + "|" + "VT_I1":
                case "VT_I1" + "|" + "VT_ARRAY":
                    type = typeof(sbyte[]);
                    break;
                case "VT_UI2":
                    type = typeof(ushort);
                    break;
                case "VT_ARRAY" + "|" + "VT_UI2":
                case "VT_UI2" + "|" + "VT_ARRAY":
                    type = typeof(ushort[]);
                    break;
                case "VT_I2":
                    type = typeof(short);
                    break;
                case "VT_ARRAY" + "|" + "VT_I2":
                case "VT_I2" + "|" + "VT_ARRAY":
                    type = typeof(short[]);
                    break;
                case "VT_UI4":
                    type = typeof(uint);
                    break;
                case "VT_ARRAY" + "|" + "VT_UI4":
                case "VT_UI4" + "|" + "VT_ARRAY":
                    type = typeof(uint[]);
                    break;
                case "VT_I4":
                    type = typeof(int);
                    break;
                case "VT_ARRAY" + "|" + "VT_I4":
                case "VT_I4" + "|" + "VT_ARRAY":
                    type = typeof(int[]);
                    break;
                case "VT_R4":
                    type = typeof(float);
                    break;
                case "VT_ARRAY" + "|" + "VT_R4":
                case "VT_R4" + "|" + "VT_ARRAY":
                    type = typeof(float[]);
                    break;
                case "VT_R8":
                    type = typeof(double);
                    break;
                case "VT_ARRAY" + "|" + "VT_R8":
                case "VT_R8" + "|" + "VT_ARRAY":
                    type = typeof(double[]);
                    break;
                // VT_BSTR maps to string, which TypeValidator.Test accepts without parsing.
                case "VT_BSTR":
                    type = typeof(string);
                    break;
                case "VT_ARRAY" + "|" + "VT_BSTR":
                case "VT_BSTR" + "|" + "VT_ARRAY":
                    type = typeof(string[]);
                    break;
                // VT_DATE maps to DateTime, so a validated value is read as date text through
                // DateTime.TryParse, not as a number.
                case "VT_DATE":
                    type = typeof(DateTime);
                    break;
                case "VT_ARRAY" + "|" + "VT_DATE":
                case "VT_DATE" + "|" + "VT_ARRAY":
                    type = typeof(DateTime[]);
                    break;
            }

            return type;
        }

        public static string TypeToVariant(Type type)
        {
            // Only exact type matches count, so a nullable type such as int? falls through and
            // returns null.
            string variantType = null;

            if (type == typeof(bool))
            {
                variantType = "VT_BOOL";
            }
            else if (type == typeof(bool[]))
            {
                // Spaces around '|' are only for readability because VariantToType strips them.
                // For example, bool[] becomes "VT_ARRAY | VT_BOOL", which becomes
                // "VT_ARRAY|VT_BOOL", which maps back to bool[].
                variantType = "VT_ARRAY | VT_BOOL";
            }
            else if (type == typeof(byte))
            {
                variantType = "VT_UI1";
            }
            else if (type == typeof(byte[]))
            {
                variantType = "VT_ARRAY | VT_UI1";
            }
            else if (type == typeof(sbyte))
            {
                variantType = "VT_I1";
            }
            else if (type == typeof(sbyte[]))
            {
                variantType = "VT_ARRAY | VT_I1";
            }
            else if (type == typeof(ushort))
            {
                variantType = "VT_UI2";
            }
            else if (type == typeof(ushort[]))
            {
                variantType = "VT_ARRAY | VT_UI2";
            }
            else if (type == typeof(short))
            {
                variantType = "VT_I2";
            }
            else if (type == typeof(short[]))
            {
                variantType = "VT_ARRAY | VT_I2";
            }
            else if (type == typeof(uint))
            {
                variantType = "VT_UI4";
            }
            else if (type == typeof(uint[]))
            {
                variantType = "VT_ARRAY | VT_UI4";
            }
            else if (type == typeof(int))
            {
                variantType = "VT_I4";
            }
            else if (type == typeof(int[]))
            {
                variantType = "VT_ARRAY | VT_I4";
            }
            else if (type == typeof(float))
            {
                variantType = "VT_R4";
            }
            else if (type == typeof(float[]))
            {
                variantType = "VT_ARRAY | VT_R4";
            }
            else if (type == typeof(double))
            {
                variantType = "VT_R8";
            }
            else if (type == typeof(double[]))
            {
                variantType = "VT_ARRAY | VT_R8";
            }
            else if (type == typeof(string))
            {
                // VT_BSTR is also the code that TypeValidator.TestVariantArrayType accepts when
                // the value is null.
                variantType = "VT_BSTR";
            }
            else if (type == typeof(string[]))
            {
                variantType = "VT_ARRAY | VT_BSTR";
            }
            else if (type == typeof(DateTime))
            {
                variantType = "VT_DATE";
            }
            else if (type == typeof(DateTime[]))
            {
                variantType = "VT_ARRAY | VT_DATE";
            }

            // Null tells the caller that the type has no variant code in this table.
            return variantType;
        }
    }
}
