/*
 * Builds a control message that asks for sensor information by having the parameterless
 * constructor fill in the inherited command id, description and expected response size.
 */
using System;
using System.Runtime.Serialization;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl
{
    [Serializable]
    [DataContract(Namespace = "http://www.dalrizo.no/CollectorService")]
    public class GetSensorInformationControlMessage : ControlMessage
    {
        public GetSensorInformationControlMessage() : base()
        {
            base.CommandId = ECommandType.GetSensorInformation;
            base.Description = "Get Sensor Information";
            base.ExpectedResponseSize = 50000;
        }
    }
}
