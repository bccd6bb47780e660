/*
 * Value type codes for lookup entries; None means the node carries no value itself.
 */
namespace DALRIZO.BinaryXmlFormat
{
	internal enum EDataType
	{
		None = 0,
		Byte = 1,
		Int16 = 2,
		UInt16 = 3,
		Int32 = 4,
		UInt32 = 5,
		Int64 = 6,
		UInt64 = 7,
		Char = 8,
		Float = 20,
		Double = 21,
		Boolean = 30,
		DateTime = 40,
		String = 50,
		FloatArray = 1020
	}
}
