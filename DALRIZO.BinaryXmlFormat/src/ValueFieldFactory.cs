/*
 * Maps between EDataType codes, CLR types and the Field classes that read and write values.
 * GetField goes from a code to a new field, and GetDataType goes from a CLR type to a code. Both
 * switches cover the same thirteen scalar codes plus FloatArray, so any type GetDataType accepts
 * gives a code GetField accepts, provided the array flag is passed as that code requires.
 */
using System;

namespace DALRIZO.BinaryXmlFormat
{
	internal static class ValueFieldFactory
	{
		/// <summary>
		/// Returns the field for a data type code, holding value (null gives an empty field to parse
		/// into). FloatArray is the only array type.
		/// </summary>
		public static Field GetField(EDataType dataType, bool isArray, object value)
		{
			// Only passes when the flag and the FloatArray code agree: (Float, true) and
			// (FloatArray, false) both throw, and (Int32, false) goes on to the switch.
			if (isArray != (dataType == EDataType.FloatArray))
				throw new NotSupportedException(string.Format("Data type {0} with IsValueArray {1} is not supported.", dataType, isArray));
			switch (dataType)
			{
				case EDataType.Byte: return new ByteField(value);
				case EDataType.Int16: return new Int16Field(value);
				case EDataType.UInt16: return new UInt16Field(value);
				case EDataType.Int32: return new Int32Field(value);
				case EDataType.UInt32: return new UInt32Field(value);
				case EDataType.Int64: return new Int64Field(value);
				case EDataType.UInt64: return new UInt64Field(value);
				case EDataType.Char: return new CharField(value);
				case EDataType.Float: return new FloatField(value);
				case EDataType.Double: return new DoubleField(value);
				case EDataType.Boolean: return new BooleanField(value);
				case EDataType.DateTime: return new DateTimeField(value);
				case EDataType.String: return new TerminatedStringField(value);
				case EDataType.FloatArray: return new FloatArrayField(value);
				// Reached by codes with no value field, such as EDataType.None; the int cast shows
				// the raw number even for a code the enum does not name.
				default: throw new NotSupportedException(string.Format("Data type code {0} has no value.", (int) dataType));
			}
		}

		/// <summary>
		/// The data type code a value of the given type is stored with (enums as their integer type).
		/// </summary>
		public static EDataType GetDataType(Type type)
		{
			// Must come before the type code test, because Type.GetTypeCode gives Object for any
			// array and that would fall to the default.
			if (type == typeof(float[])) return EDataType.FloatArray;
			switch (Type.GetTypeCode(type))
			{
				case TypeCode.Byte: return EDataType.Byte;
				case TypeCode.Int16: return EDataType.Int16;
				case TypeCode.UInt16: return EDataType.UInt16;
				case TypeCode.Int32: return EDataType.Int32;
				case TypeCode.UInt32: return EDataType.UInt32;
				case TypeCode.Int64: return EDataType.Int64;
				case TypeCode.UInt64: return EDataType.UInt64;
				case TypeCode.Char: return EDataType.Char;
				case TypeCode.Single: return EDataType.Float;
				case TypeCode.Double: return EDataType.Double;
				case TypeCode.Boolean: return EDataType.Boolean;
				case TypeCode.DateTime: return EDataType.DateTime;
				case TypeCode.String: return EDataType.String;
				// Any other code lands here, including Object, SByte and Decimal.
				default: throw new NotSupportedException(string.Format("Values of type {0} cannot be stored.", type));
			}
		}
	}
}
