using System;
using System.Linq;
using System.Globalization;

namespace DALRIZO.Realtime.ClientInterface.Utilities
{
    /// <summary>
    /// Static class that offers two-way conversion between VT-variant type strings and .NET Types
    /// as well as converting String representations of variant values to strongly typed object.
    /// </summary>
    public static class VariantTypeConverter
    {
        /// <summary>
        /// Converts VT-variant type to a .NET type representation
        /// </summary>
        /// <param name="variantType">The VT-variant type that should be converted, eg. VT_I2, VT_R4|Vt_ARRAY</param>
        /// <returns>The type that the VT-variant is a note for</returns>
        public static Type VariantToType(string variantType)
        {
            // Throws NullReferenceException for a null variantType, because the space stripping
            // below dereferences it before any check.
            Type type = null;

            // Strip all spaces from the specified variant type
            variantType = variantType.Replace(" ", string.Empty);
            
            // Matching is exact and case-sensitive after spaces are removed, so "vt_bool" or tabs
            // give null. Array types are accepted with the VT_ARRAY flag on either side of the
            // pipe.
            switch (variantType)
            {
                case "VT_BOOL":
                    type = typeof(bool);
                    break;

                case "VT_ARRAY|VT_BOOL":
                case "VT_BOOL|VT_ARRAY":
                    type = typeof(bool[]);
                    break;

                case "VT_UI1":
                    type = typeof(byte);
                    break;

                case "VT_ARRAY|VT_UI1":
                case "VT_UI1|VT_ARRAY":
                    type = typeof(byte[]);
                    break;

                // VT_I1 maps to sbyte, not char, so values are parsed as signed numbers from -128
                // to 127.
                case "VT_I1":   // char
                    type = typeof(sbyte);
                    break;

                case "VT_ARRAY|VT_I1":  // array of chars
                case "VT_I1|VT_ARRAY":
                    type = typeof(sbyte[]);
                    break;
                   
                case "VT_UI2":  // unsigned short
                    type = typeof(ushort);
                    break;

                case "VT_ARRAY|VT_UI2": // array of unsigned shorts
                case "VT_UI2|VT_ARRAY":
                    type = typeof(ushort[]);
                    break;
                   
                case "VT_I2":   // short
                    type = typeof(short);
                    break;

                case "VT_ARRAY|VT_I2":  // array of shorts
                case "VT_I2|VT_ARRAY":
                    type = typeof(short[]);
                    break;
                    
                case "VT_UI4":  // unsigned int
                    type = typeof(uint);
                    break;

                case "VT_ARRAY|VT_UI4": // array of unsigned int
                case "VT_UI4|VT_ARRAY":
                    type = typeof(uint[]);
                    break;
                    
                case "VT_I4":   // integer
                    type = typeof(int);
                    break;

                case "VT_ARRAY|VT_I4":  // array of integers
                case "VT_I4|VT_ARRAY":
                    type = typeof(int[]);
                    break;
                    
                case "VT_R4":   // float
                    type = typeof(float);
                    break;

                case "VT_ARRAY|VT_R4":  // array of floats
                case "VT_R4|VT_ARRAY":
                    type = typeof(float[]);
                    break;
                    
                case "VT_R8":   // double
                    type = typeof(double);
                    break;

                case "VT_ARRAY|VT_R8":  // array of doubles
                case "VT_R8|VT_ARRAY":
                    type = typeof(double[]);
                    break;
                    
                // Every string variant maps to System.String, whatever encoding the collector
                // uses.
                case "VT_BSTR": // ANSI string (.NET type: String)
                    type = typeof(string);
                    break;

                case "VT_ARRAY|VT_BSTR":    // array of ANSI strings
                case "VT_BSTR|VT_ARRAY":
                    type = typeof(string[]);
                    break;

                // Values of this type are parsed with the invariant culture in
                // ParseVariantValueString.
                case "VT_DATE":
                    type = typeof(DateTime);
                    break;

                case "VT_ARRAY|VT_DATE":
                case "VT_DATE|VT_ARRAY":
                    type = typeof(DateTime[]);
                    break;
                    
            }
            // Unknown or unsupported variant strings fall through the switch and return null
            // rather than throwing.
            return type;
        }

        /// <summary>
        /// Translates a .NET type representation into a RT C++ VT_... type representation
        /// </summary>
        /// <param name="type">Type to convert</param>
        /// <returns>VT_ representation of provided .NET type</returns>
        public static String TypeToVariant(Type type)
        {
            // Stays null for any type not listed below, including Nullable types, char, long and
            // other array types.
            string variantType = null;

            // The comparisons test exact Type identity, so derived or generic types never match.
            if (type == typeof(bool))
            {
                variantType = "VT_BOOL";
            }
            else if (type == typeof(bool[]))
            {
                // Only the "VT_ARRAY|..." ordering is ever produced. VariantToType accepts both
                // orderings, so a round trip still gives the same .NET type.
                variantType = "VT_ARRAY|VT_BOOL";
            }
            else if (type == typeof(byte))
            {
                variantType = "VT_UI1";
            }
            else if (type == typeof(byte[]))
            {
                variantType = "VT_ARRAY|VT_UI1";
            }
            else if (type == typeof(sbyte))
            {
                variantType = "VT_I1";
            }
            else if (type == typeof(sbyte[]))
            {
                variantType = "VT_ARRAY|VT_I1";
            }
            else if (type == typeof(ushort))
            {
                variantType = "VT_UI2";
            }
            else if (type == typeof(ushort[]))
            {
                variantType = "VT_ARRAY|VT_UI2";
            }
            else if (type == typeof(short))
            {
                variantType = "VT_I2";
            }
            else if (type == typeof(short[]))
            {
                variantType = "VT_ARRAY|VT_I2";
            }
            else if (type == typeof(uint))
            {
                variantType = "VT_UI4";
            }
            else if (type == typeof(uint[]))
            {
                variantType = "VT_ARRAY|VT_UI4";
            }
            else if (type == typeof(int))
            {
                variantType = "VT_I4";
            }
            else if (type == typeof(int[]))
            {
                variantType = "VT_ARRAY|VT_I4";
            }
            else if (type == typeof(float))
            {
                variantType = "VT_R4";
            }
            else if (type == typeof(float[]))
            {
                variantType = "VT_ARRAY|VT_R4";
            }
            else if (type == typeof(double))
            {
                variantType = "VT_R8";
            }
            else if (type == typeof(double[]))
            {
                variantType = "VT_ARRAY|VT_R8";
            }
            else if (type == typeof(string))
            {
                variantType = "VT_BSTR";
            }
            else if (type == typeof(string[]))
            {
                variantType = "VT_ARRAY|VT_BSTR";
            }
            else if (type == typeof(DateTime))
            {
                variantType = "VT_DATE";
            }
            else if (type == typeof(DateTime[]))
            {
                variantType = "VT_ARRAY|VT_DATE";
            }
            
            return variantType;
        }

        /// <summary>
        /// Converts a VT__ Variant value string to the corresponding .NET type value
        /// </summary>
        /// <param name="variantValueString">String representation of a VT_ variant value. E.g. "8" or "2.0;2.6;8.09"</param>
        /// <param name="variantType">Variant type of <paramref name="variantValueString"/>. E.g. "VT_R8" or "VT_ARRAY|VT_R8"</param>
        /// <returns>
        /// The true .NET value (e.g. System.Double)
        /// </returns>
        public static object ParseVariantValueString(string variantValueString, string variantType)
        {
            Type type = VariantToType(variantType);
            // Unsupported variant types give null here instead of an exception, so callers cannot
            // tell this apart from a missing value.
            if (type == null)
                return null;    // Wasnt able to convert variant type to .NET type

            if (type.IsArray)
            {
                // We're dealing with an array
                Type elementType = type.GetElementType();
                // The separator is a semicolon, e.g. "2.0;2.6;8.09" becomes three elements. An
                // empty string still yields one empty element, which fails to convert for every
                // type except string.
                String[] arrayValues = variantValueString.Split(';');
                // A typed array such as double[] is created rather than object[], so the result
                // can be cast straight to the array type from VariantToType.
                Array convertedValue = Array.CreateInstance(elementType, arrayValues.Length);
                
                for (int i=0; i<arrayValues.Length; i++)
                {
                    // The invariant culture makes "2.6" parse with a dot separator on any machine
                    // locale. Boolean elements must read "true" or "false", not "1" or "0".
                    convertedValue.SetValue(Convert.ChangeType(arrayValues[i], elementType,  CultureInfo.InvariantCulture), i);
                }
                return convertedValue;
            }

            // We're dealing with a non-array
            return Convert.ChangeType(variantValueString, type, CultureInfo.InvariantCulture);

        }
    }
}
