namespace DALRIZO.Realtime.ClientInterface.DataContracts
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Describes the access level for the CollectorService (i.e. what the CollectorService will allow the user to do), 
    /// for a specific connection. 
    /// </summary>
    [DataContract(Name = "AccessLevel", Namespace = "http://www.dalrizo.no/CollectorService")]
    public enum EAccessLevel
    {
        /// <summary>
        /// A normal user with limited access rights.
        /// </summary>
        [EnumMember]
        User = 0, // User

        /// <summary>
        /// An administrator with full access rights.
        /// </summary>
        [EnumMember]
        Administrator = 1, // Admin
    }
}
