/*
 * Holds one return value from a device response: its id, description, data type name and value,
 * all as text except the id. Setters are private and the constructor is internal, so instances are
 * filled once inside this assembly and then only read, which matches the ImmutableObject marking.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl
{
    [Serializable]
    [DataContract(Namespace = "http://www.dalrizo.no/CollectorService")]
    [ImmutableObject(true)]
    public sealed class ResponseReturnValue : EntityBase
    {
        [DataMember]
        public int Id { get; private set; }

        [DataMember]
        public string Description { get; private set; }

        [DataMember]
        public string DataType { get; private set; }

        [DataMember]
        public string Value { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id"></param>
        /// <param name="descr"></param>
        /// <param name="dataType"></param>
        /// <param name="value"></param>
        internal ResponseReturnValue(int id, string descr, string dataType, string value)
        {
            Id = id;
            Description = descr;
            DataType = dataType;
            Value = value;
        }
    }
}
