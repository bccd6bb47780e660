using System;
using System.Runtime.Serialization;
using DALRIZO.Realtime.ClientInterface.Utilities;
using DALRIZO.Realtime.RTDataTransferSchema;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.DataTransfer
{
    /// <summary>
    /// Message type to use for Data Tranfer responses.
    /// </summary>
    [Serializable]
    [DataContract(Name = "DataTransferResponseMessage", Namespace = Protocol.ServiceNamespace)]
    public class DataTransferResponseMessage : DataTransferMessageBase
    {
        /// <summary>
        /// Gets the XML data.
        /// </summary>
        [DataMember]
        public string XmlData { get; private set; }

        /// <summary>
        /// Gets the id of data transfer this is a response to.
        /// </summary>
        [DataMember]
        public string MessageId { get; private set; }

        /// <summary>
        /// Gets a value indicating wether or not the data transfer was successful or not.
        /// </summary>
        /// <value>true if success, otherwise false.</value>
        [DataMember]
        public bool Success { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataTransferResponseMessage"/> class.
        /// </summary>
        /// <param name="response">The sdt response to serialize.</param>
        public DataTransferResponseMessage(SdtResponse response)
        {
            // The response is stored as XML text, so this message does not depend on the SDT types
            // being data contracts; a null response throws NullReferenceException here.
            XmlData = response.Serialize();
            Success = response.Success;
            MessageId = response.ID;
        }

        /// <summary>
        /// Deserializes the message contents into its SDT Response object representation.
        /// </summary>
        /// <returns>An SDT response object.</returns>
        public SdtResponse Deserialize()
        {
            // Creates a new SdtResponse from the stored XML on every call, so the result is not
            // the instance that was passed to the constructor.
            return Serializer.Deserialize<SdtResponse>(XmlData);
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents the current <see cref="DataTransferResponseMessage"/>.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents the unformatted response message contents.</returns>
        public override string ToString()
        {
            return XmlData;
        }


    }
}
