using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace DALRIZO.Realtime.RTOutSchema
{
    [Serializable]
    [GeneratedCode("System.Xml", "4.0.30319.233")]
    [XmlType(Namespace = "http://www.dalrizo.no/RTOutSchema", IncludeInSchema = true)]
    public enum DeviceType
    {
        Instrument,
        Sensor,
    }

    [Serializable]
    [DataContract(Namespace = "http://www.dalrizo.no/CollectorService")]
    public enum EStatusLevel
    {
        [EnumMember]
        Ok,
        [EnumMember]
        Warning = 10,
        [EnumMember]
        Error = 20,
    }

    [Serializable]
    [DataContract(Namespace = "http://www.dalrizo.no/CollectorService")]
    public enum ESystemParameter
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        Owner = 10,
        [EnumMember]
        Project = 11,
        [EnumMember]
        Reference = 12,
        [EnumMember]
        Location = 13,
        [EnumMember]
        GeoPosition = 21,
        [EnumMember]
        NmeaPosition = 22,
        [EnumMember]
        VerticalPosition = 30,
    }

    public delegate string FormatDoubleDelegate(double value, string formatString);
}
