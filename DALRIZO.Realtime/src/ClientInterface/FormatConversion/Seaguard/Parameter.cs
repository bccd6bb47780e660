namespace DALRIZO.Realtime.ClientInterface.FormatConversion.Seaguard
{
    using System;
    using System.IO;
    using System.Xml.Serialization;
    using DALRIZO.Realtime.RTOutSchema;

    /// <summary>
    /// A parameter with its status and its variant value or variant value array.
    /// </summary>
    [CLSCompliant(false)]
    public class Parameter
    {
        /// <summary>
        /// Status given to a parameter whose XML value is missing.
        /// </summary>
        private const UInt16 ParameterNotValidStatusCode = 68;

        /// <summary>
        /// Gets the parameter status.
        /// </summary>
        /// <value>
        /// The status.
        /// </value>
        public UInt16 Status
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the value of the variant value, if the parameter is not an array.
        /// </summary>
        /// <value>
        /// The variant value.
        /// </value>
        public VariantValue VariantValue
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the value of the variant value array, if the parameter is an array.
        /// </summary>
        /// <value>
        /// The variant value array.
        /// </value>
        public VariantValueArray VariantValueArray
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets a value indicating whether a missing value error was detected while parsing.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [missing value error detected]; otherwise, <c>false</c>.
        /// </value>
        internal Boolean MissingValueErrorDetected
        {
            get;
            private set;
        }

        /// <summary>
        /// IsArray and VariantType decide which value member is filled and how it is parsed.
        /// </summary>
        public ParameterInfo Info
        {
            get;
            set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Parameter"/> class.
        /// </summary>
        /// <param name="parameterInfo">The parameter information.</param>
        public Parameter(ParameterInfo parameterInfo)
        {
            this.Info = parameterInfo;
        }

        /// <summary>
        /// Returns the serialized parameter in the form of type=value
        /// </summary>
        /// <returns></returns>
        public String Serialize()
        {
            // Only the member matching Info.IsArray is set by CreateFromRealTimeXml or Read; the
            // other stays null.
            if (this.Info.IsArray == false)
            {
                return this.VariantValue.Serialize();
            }
            else
            {
                return this.VariantValueArray.Serialize();
            }
        }
        /// <summary>
        /// Returns the serialized parameter as an Double
        /// </summary>
        /// <returns></returns>
        public Double AsDouble()
        {
            return this.VariantValue.AsDouble();
        }

        /// <summary>
        /// Creates from real time XML.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <returns></returns>
        internal Int32 CreateFromRealTimeXml(DALRIZO.Realtime.RTOutSchema.Parameter point)
        {
            // Without a status code the status keeps its previous value, which is 0 for a new
            // instance.
            if (point.StatusCodeSpecified)
            {
                this.Status = (UInt16)point.StatusCode;
            }
            // The starting 2 matches the size of the UInt16 status that Write puts before the
            // value; Parse adds the length of the value itself.
            Int32 returnLength = 2;
            String value;
            // A missing value still yields a parsed default value, so the value member is never
            // left unset. The status is forced to not valid even when the XML supplied one, and
            // the flag records the error.
            if (String.IsNullOrEmpty(point.Value))
            {
                value = VariantConverter.GetDefaultVariantValue(this.Info.VariantType);
                this.Status = ParameterNotValidStatusCode;
                this.MissingValueErrorDetected = true;
            }
            else
            {
                value = point.Value;
            }
            if (this.Info.IsArray == true)
            {
                this.VariantValueArray = new VariantValueArray();
                returnLength += this.VariantValueArray.Parse(value, this.Info.VariantType);
            }
            else
            {
                this.VariantValue = VariantConverter.CreateVariantValue(this.Info.VariantType);
                returnLength += this.VariantValue.Parse(value);
            }
            return returnLength;
        }

        /// <summary>
        /// Reads the current time instance.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="newFormat">if set to <c>true</c> [new format].</param>
        internal void Read(BinaryReader reader, Boolean newFormat)
        {
            // The old format has no status field, so the status is left unchanged. The order here,
            // status then value, must match Write.
            if (newFormat)
            {
                this.Status = reader.ReadUInt16();
            }

            if (this.Info.IsArray == true)
            {
                this.VariantValueArray = new VariantValueArray();
                this.VariantValueArray.Read(reader, this.Info.VariantType);
            }
            else
            {
                this.VariantValue = VariantConverter.CreateVariantValue(this.Info.VariantType);
                this.VariantValue.Read(reader);
            }
        }

        /// <summary>
        /// Writes the specified writer.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="writeStatus">if set to <c>true</c> [write status].</param>
        internal void Write(BinaryWriter writer, Boolean writeStatus)
        {
            // Pass false only when the reader will read the old format, or the stream will be
            // misaligned by two bytes.
            if (writeStatus)
            {
                writer.Write(this.Status);
            }

            if (this.Info.IsArray == true)
            {
                this.VariantValueArray.Write(writer);
            }
            else
            {
                this.VariantValue.Write(writer);
            }
        }
    }
}
