using System.Linq;
using System.Runtime.Serialization;

namespace DALRIZO.Realtime.ClientInterface.DataContracts
{
    /// <summary>
    /// Subscription request used to create a subscription (synchronous connection) to an DALRIZO Collector
    /// </summary>
    [DataContract(Namespace = Constants.DefaultWcfNamespace)]
    public sealed class SubscriptionRequest : EntityBase
    {
        /// <summary>
        /// Provide a name for the client. The client name cannot contain commas (,)
        /// </summary>
        [DataMember(IsRequired=true)]
        public string ClientName { get; set; }

        /// <summary>
        /// Access level requested. Will be verified against <see cref="Password"/>
        /// </summary>
        [DataMember]
        public EAccessLevel AccessLevel { get; set; }

        /// <summary>
        /// If the user is requesting access level <see cref="DataContracts.EAccessLevel.Admin"/>
        /// or <see cref="DataContracts.EAccessLevel.Installer"/> the user must provide an access
        /// password for the specified access level.
        /// </summary>
        /// <exception cref="DALRIZO.Realtime.ClientInterface.DataContracts.Faults.AuthenticationFailureFault">Raised if the provided <see cref="AccessLevel"/> and <see cref="Password"/> pairing cannot be authenticated successfully</exception>
        [DataMember]
        public string Password { get; set; }

        /// <summary>
        /// Defines whether the client wants to fetch already queued messages or only new, incomming messages
        /// from when subscribing to when disconnecting. 
        /// Setting <see cref="IncludeCurrentQueue"/> to true will cause the Collector to fetch all buffered messages
        /// from the moment the collector application was started up. <br/>
        /// Setting it to false will ensure the client only gets messages from when subscribing.<br/>
        /// For more information please consult the DALRIZO Realtime Collector API Description
        /// </summary>
	    [DataMember]
        public bool IncludeCurrentQueue { get; set; }

        /// <summary>
        /// This client will automatically reconnect and reestablish its queue if disconnected for inactivity.
        /// This is enabled by default.
        /// </summary>
        [DataMember]
        public bool PersistClientConnection { get; set; }

        /// <summary>
        /// This client does never time out on inactivity if this property is set
        /// </summary>
        [DataMember]
        public bool DisableClientTimeout { get; set; }



        /// <summary>
        /// Instantiates the subscription with Collector Users access level and, and with no
        /// </summary>
        /// <param name="clientName"></param>
        public SubscriptionRequest(string clientName)
            : this(clientName, EAccessLevel.User, null)
        { }


        /// <summary>
        /// Instantiates the subscription request with username, password and access Level
        /// </summary>
        public SubscriptionRequest(string clientName, EAccessLevel accessLevel, string password)
        {
            // PersistClientConnection is the only flag that defaults to true here.
            // IncludeCurrentQueue and DisableClientTimeout stay false. DataContractSerializer does
            // not run this constructor, so a received request missing the member reads false.
            this.PersistClientConnection = true;
            // The name is stored as given, with no check for the comma restriction described on
            // ClientName.
            this.ClientName             = clientName;
            this.AccessLevel            = accessLevel;
            // A null password is allowed and is what the single-argument constructor passes for
            // User access.
            this.Password               = password;
        }


    }
}
