using System.IO;

namespace DALRIZO.BinaryXmlFormat
{
	/// <summary>
	/// One node of the XML template: UInt16 NodeId, UInt16 ParentNodeId, UInt16 SequenceIndex (index
	/// among the items of a list), Boolean IsAttribute, DataType (UInt16 EDataType code), Boolean
	/// IsValueArray, Boolean DeleteDefaultValue, then the XML name as a zero-terminated string.
	/// </summary>
	internal class XmlLookupTableRecord : FileComponent
	{
		public UInt16Field NodeId { get; private set; }
		public UInt16Field ParentNodeId { get; private set; }
		public UInt16Field SequenceIndex { get; private set; }
		public BooleanField IsAttribute { get; private set; }
		public DataTypeField DataType { get; private set; }
		public BooleanField IsValueArray { get; private set; }
		/// <summary>
		/// When set, a record without this node clears the node's XxxSpecified flag instead of
		/// keeping the template's value.
		/// </summary>
		public BooleanField DeleteDefaultValue { get; private set; }
		public TerminatedStringField Name { get; private set; }

		public XmlLookupTableRecord()
		{
			NodeId = new UInt16Field();
			ParentNodeId = new UInt16Field();
			SequenceIndex = new UInt16Field();
			IsAttribute = new BooleanField();
			DataType = new DataTypeField();
			IsValueArray = new BooleanField();
			DeleteDefaultValue = new BooleanField();
			Name = new TerminatedStringField();
		}

		private Field[] Fields
		{
			get { return new Field[] { NodeId, ParentNodeId, SequenceIndex, IsAttribute, DataType, IsValueArray, DeleteDefaultValue, Name }; }
		}

		/// <returns>The number of bytes the record takes.</returns>
		public int Parse(byte[] buffer, int offset, ParseLog log)
		{
			int position = offset;
			foreach (Field field in Fields)
			{
				field.Parse(buffer, position, log);
				position += field.SerializedLength;
			}
			return position - offset;
		}

		public override byte[] Serialize()
		{
			using (OutputStream = new MemoryStream())
			{
				foreach (Field field in Fields)
					WriteToStream(field);
				return OutputStream.ToArray();
			}
		}
	}
}
