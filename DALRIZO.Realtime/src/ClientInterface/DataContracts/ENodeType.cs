namespace DALRIZO.Realtime.ClientInterface.DataContracts
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents the XML device node types supported by the CollectorService data contract. 
    /// </summary>
    [DataContract(Name = "NodeType", Namespace = "http://www.dalrizo.no/CollectorService")]
    public enum ENodeType
    {
        /// <summary>
        /// Represents a N2K platform node.
        /// </summary>
        [EnumMember]
        SeaguardPlatform = 100,

        /// <summary>
        /// Represents a Smartguard platform node.
        /// </summary>
        [EnumMember]
        SmartguardPlatform = 101,

        /// <summary>
        /// Represents a RDCP platform node.
        /// </summary>
        [EnumMember]
        RdcpPlatform = 102,

        /// <summary>
        /// Represents a recorder node.
        /// </summary>
        [EnumMember]
        Recorder = 200,

        /// <summary>
        /// Represents a storage manager node.
        /// </summary>
        [EnumMember]
        StorageManager = 210,

        /// <summary>
        /// Represents a communication server node.
        /// </summary>
        [EnumMember]
        CommunicationServer = 220,

        /// <summary>
        /// Represents a realtime node.
        /// </summary>
        [EnumMember]
        RealTime = 221,

        /// <summary>
        /// Represents a modem node.
        /// </summary>
        [EnumMember]
        Modem = 222,

        /// <summary>
        /// Represents a routing port node.
        /// </summary>
        [EnumMember]
        RoutingPort = 223,

        /// <summary>
        /// Represents a satellite node.
        /// </summary>
        [EnumMember]
        Satellite = 224,

        /// <summary>
        /// Represents a GPS receiver node.
        /// </summary>
        [EnumMember]
        GpsReceiver = 225,

        /// <summary>
        /// Represents a null modem node.
        /// </summary>
        [EnumMember]
        NullModem = 226,

        /// <summary>
        /// Represents a radio modem node.
        /// </summary>
        [EnumMember]
        RadioModem = 227,

        /// <summary>
        /// Represents a system parameters node.
        /// </summary>
        [EnumMember]
        SystemParameters = 230,

        /// <summary>
        /// Represents an analog sensor node
        /// </summary>
        [EnumMember]
        AnalogSensors = 240, 

        /// <summary>
        /// Represents a generic device node.
        /// </summary>
        [EnumMember]
        GenericDeviceNode = 999,

        /// <summary>
        /// Represents an air humidity sensor.
        /// </summary>
        [EnumMember]
        AirHumidity = 1000,

        /// <summary>
        /// Represents an air radiation sensor.
        /// </summary>
        [EnumMember]
        AirRadiation = 1010,

        /// <summary>
        /// Represents an air rain guage.
        /// </summary>
        [EnumMember]
        AirRain = 1020,

        /// <summary>
        /// Represents an air road sensor.
        /// </summary>
        [EnumMember]
        AirRoad = 1030,

        /// <summary>
        /// Represents an air snow sensor.
        /// </summary>
        [EnumMember]
        AirSnow = 1040,

        /// <summary>
        /// Represents an air visibility sensor.
        /// </summary>
        [EnumMember]
        AirVisibility = 1050,

        /// <summary>
        /// Represents an air wind sensor.
        /// </summary>
        [EnumMember]
        AirWind = 1060,

        /// <summary>
        /// Represents an air pressure sensor.
        /// </summary>
        [EnumMember]
        AirPressure = 1070,

        /// <summary>
        /// Represents an air temperature sensor.
        /// </summary>
        [EnumMember]
        AirTemperature = 1080,

        /// <summary>
        /// Represents a generic air sensor.
        /// </summary>
        [EnumMember]
        AirGeneric = 1999,

        /// <summary>
        /// Represents a water current sensor.
        /// </summary>
        [EnumMember]
        WaterCurrent = 2000,

        /// <summary>
        /// Represents a water wave and tide sensor.
        /// </summary>
        [EnumMember]
        WaterWaveAndTide = 2010,

        /// <summary>
        /// Represents a water tide sensor.
        /// </summary>
        [EnumMember]
        WaterTide = 2020,

        /// <summary>
        /// Represents a water wave sensor.
        /// </summary>
        [EnumMember]
        WaterWave = 2030,

        /// <summary>
        /// Represents a water oxygen sensor.
        /// </summary>
        [EnumMember]
        WaterOxygen = 2040,

        /// <summary>
        /// Represents a water carbondioxide sensor.
        /// </summary>
        [EnumMember]
        WaterCarbondioxide = 2050,

        /// <summary>
        /// Represents a water conductivity sensor.
        /// </summary>
        [EnumMember]
        WaterConductivity = 2060,

        /// <summary>
        /// Represents a water depth sensor.
        /// </summary>
        [EnumMember]
        WaterDepth = 2070,

        /// <summary>
        /// Represents a water salinity sensor.
        /// </summary>
        [EnumMember]
        WaterSalinity = 2080,

        /// <summary>
        /// Represents a water turbidity sensor.
        /// </summary>
        [EnumMember]
        WaterTurbidity = 2090,

        /// <summary>
        /// Represents a water pressure sensor.
        /// </summary>
        [EnumMember]
        WaterPressure = 2100,

        /// <summary>
        /// Represents a water temperature sensor.
        /// </summary>
        [EnumMember]
        WaterTemperature = 2110,

        /// <summary>
        /// Represents a generic water sensor.
        /// </summary>
        [EnumMember]
        WaterGeneric = 2999,

        /// <summary>
        /// Represents a compass tilt sensor (i.e. a compass and a tilt sensor combined).
        /// </summary>
        [EnumMember]
        CompassTilt = 3000,

        /// <summary>
        /// Represents a compass sensor.
        /// </summary>
        [EnumMember]
        Compass = 3001,

        /// <summary>
        /// Represents a tilt sensor.
        /// </summary>
        [EnumMember]
        Tilt = 3002,

        /// <summary>
        /// Represents a virtual sensor.
        /// </summary>
        [EnumMember]
        VirtualSensor = 4000,
    }
}
