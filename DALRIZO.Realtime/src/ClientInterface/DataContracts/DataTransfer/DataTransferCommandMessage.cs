using System;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using DALRIZO.Realtime;
using DALRIZO.Realtime.RTDataTransferSchema;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.DataTransfer
{
    /// <summary>
    /// Base class for data transfer commands, to simplify creating
    /// the right SDT command from just a few arguments
    /// </summary>
    [DataContract(Name = "DataTransferCommandMessage", Namespace = "http://www.dalrizo.no/CollectorService")]
    [Serializable]
    public abstract class DataTransferCommandMessage : DataTransferMessageBase
    {
        /// <summary>
        /// Cached after the first GenerateCommand call, so argument changes made afterwards never
        /// reach the command it returns.
        /// </summary>
        private SdtCommand m_Command;

        protected DataTransferCommandMessage()
        {
            // Default wait for the device is 10 seconds, stored as 10000 milliseconds.
            ExpectedDeviceDelay = (int)TimeSpan.FromSeconds(10d).TotalMilliseconds;
            // Default expected reply size is 102400 bytes; subclasses may set their own.
            ExpectedResponseSize = 100 * 1024; // 100 kB
        }

        [DataMember]
        public int ExpectedResponseSize { get; protected set; }

        [DataMember]
        public int ExpectedDeviceDelay { get; protected set; }

        [DataMember]
        public Guid ConnectionId { get; set; }

        /// <summary>
        /// SDS command id, as described in PCCR3-Q 20 Data Transfer Protocol, field ID
        /// </summary>
        [DataMember]
        public string MessageId { get; set; }

        /// <summary>
        /// Protected so only subclasses choose the command and arguments; it is still a data member
        /// and goes over the wire.
        /// </summary>
        [DataMember]
        protected EDataTransferCommand Command { get; set; }

        [DataMember]
        protected string Arg1 { get; set; }
        [DataMember]
        protected string Arg2 { get; set; }
        [DataMember]
        protected string Arg3 { get; set; }
        [DataMember]
        protected string Arg4 { get; set; }

        /// <summary>
        /// Builds the command once and returns the same instance on later calls.
        /// </summary>
        public SdtCommand GenerateCommand()
        {
            // Lazy initialized
            return m_Command ?? (m_Command = CreateCommand());
        }

        /// <summary>
        /// SDS descriptions, as described in the protocol description document
        /// </summary>
        private SdtCommand CreateCommand()
        {
            // Command is sent as its integer enum value, and Descr carries the enum name for
            // readability.
            return new SdtCommand
                {
                    ID = MessageId,
                    Command = (int) Command,
                    Descr = "Data Transfer command: " + Enum.GetName(typeof (EDataTransferCommand), Command),
                    Arg1 = Arg1,
                    Arg2 = Arg2,
                    Arg3 = Arg3,
                    Arg4 = Arg4
                };
        }
    }
}
