using System.IO;

namespace DALRIZO.BinaryXmlFormat
{
	/// <summary>
	/// One value of a data record: the lookup table node id, then the value in the node's data type.
	/// </summary>
	internal class ParameterValue : FileComponent
	{
		public UInt16Field LookupTableIndex { get; set; }
		public Field Value { get; set; }

		public override byte[] Serialize()
		{
			using (OutputStream = new MemoryStream())
			{
				WriteToStream(LookupTableIndex);
				WriteToStream(Value);
				return OutputStream.ToArray();
			}
		}
	}
}
