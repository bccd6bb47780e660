/*
 * Holds a list of same-typed VariantValue items and converts it between two forms. The text form
 * separates items with ';' and is handled by Parse and Serialize. The binary form is an Int32
 * count followed by each item and is handled by Read and Write. VariantConverter creates every
 * item for the given EVariantType, and each item does its own text and binary conversion.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace DALRIZO.Realtime.ClientInterface.FormatConversion
{
    public class VariantValueArray
    {
        internal VariantValueArray()
        {
            this.Values = new List<VariantValue>();
        }

        internal int Parse(string value, EVariantType variantType)
        {
            // Split never returns zero pieces: an empty string gives one empty piece, so
            // NumberOfValues is at least 1 here.
            string[] values = value.Split(ValueDelimiter);
            this.NumberOfValues = values.Length;
            // Starts at 4 to cover the Int32 count that Write puts ahead of the items. Each item's
            // Parse result is added, so three items returning 8 each give 28.
            int resultingSize = 4;
            for (int i = 0; i < this.NumberOfValues; i++)
            {
                VariantValue variantValue = VariantConverter.CreateVariantValue(variantType);
                resultingSize += variantValue.Parse(values[i]);
                this.Values.Add(variantValue);
            }

            return resultingSize;
        }

        internal void Read(BinaryReader reader, EVariantType variantType)
        {
            // A count of zero or below leaves the loop unrun.
            this.NumberOfValues = reader.ReadInt32();
            for (int i = 0; i < this.NumberOfValues; i++)
            {
                VariantValue variantValue = VariantConverter.CreateVariantValue(variantType);
                variantValue.Read(reader);
                this.Values.Add(variantValue);
            }
        }

        internal string Serialize()
        {
            StringBuilder stringBuilder = new StringBuilder();
            foreach (VariantValue variant in this.Values)
            {
                stringBuilder.Append(variant.Serialize() + ValueDelimiter);
            }

            // Every item is followed by the delimiter, so the last character is cut off: items "1"
            // and "2" become "1;2;" and then "1;2".
            return stringBuilder.ToString(0, stringBuilder.Length - 1);
        }

        internal void Write(BinaryWriter writer)
        {
            // The count goes first, matching the layout Read expects.
            writer.Write(this.NumberOfValues);
            foreach (VariantValue variant in this.Values)
            {
                variant.Write(writer);
            }
        }

        public const char ValueDelimiter = ';';

        public int NumberOfValues { get; private set; }

        public List<VariantValue> Values { get; private set; }
    }
}
