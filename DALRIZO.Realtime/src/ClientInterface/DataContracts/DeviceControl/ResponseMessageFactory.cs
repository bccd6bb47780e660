/*
 * Turns a device reply into a typed response object. It rejects a reply with no return entries and
 * picks a ResponseMessage subclass by matching the first entry's ID against ECommandType values.
 * Any ID that matches none of them falls back to a plain ResponseMessage. It then calls
 * SetResponseContent on the object before returning it.
 */
using System;
using System.Linq;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl
{
    internal static class ResponseMessageFactory
    {
        public static ResponseMessage CreateResponseMessage(RTOutSchema.Device device)
        {
            // The checks run left to right, so each one is reached only when the one before it is
            // non-null. A null device, Response or Return, or an empty Return list, throws
            // InvalidOperationException.
            if (device == null || device.Response == null || device.Response.Return == null || device.Response.Return.Count < 1)
            {
                throw new InvalidOperationException("Invalid response message.");
            }

            // Only the first return entry decides the type, even when the reply holds several.
            var id = device.Response.Return[0].ID;

            ResponseMessage responseMessage;

            switch (id)
            {
                case (int)ECommandType.GetSystemStatus:
                    responseMessage = new GetSystemStatusResponseMessage(device);
                    break;
                case (int)ECommandType.SetSystemConfig:
                    responseMessage = new SetSystemConfigResponseMessage(device);
                    break;
                case (int)ECommandType.SetSystemLayout:
                    responseMessage = new SetSystemLayoutResponseMessage(device);
                    break;
                case (int)ECommandType.GetRecorderStatus:
                    responseMessage = new GetRecorderStatusResponseMessage(device);
                    break;
                case (int)ECommandType.StartRecorder:
                    responseMessage = new StartRecorderResponseMessage(device);
                    break;
                // A StartGroupRecorder reply is parsed with the same class as
                // GetGroupRecorderStatus.
                case (int)ECommandType.StartGroupRecorder:
                case (int)ECommandType.GetGroupRecorderStatus:
                    responseMessage = new GetGroupRecorderStatusResponseMessage(device);
                    break;
                case (int)ECommandType.StopGroupRecorder:
                    responseMessage = new StopGroupRecorderResponseMessage(device);
                    break;
                default:
                    responseMessage = new ResponseMessage(device);
                    break;
            }

            // This runs for every branch, including the fallback, so no caller gets an object that
            // has skipped it.
            responseMessage.SetResponseContent();

            return responseMessage;
        }
    }
}
