using System;

namespace DALRIZO.BinaryXmlFormat
{
	internal static class InternalTools
	{
		/// <summary>
		/// True for types stored as one value: value types, strings and arrays of value types.
		/// </summary>
		public static bool IsValueOrStringType(Type type)
		{
			return type.IsValueType || type == typeof(string) || (type.IsArray && type.GetElementType().IsValueType);
		}
	}
}
