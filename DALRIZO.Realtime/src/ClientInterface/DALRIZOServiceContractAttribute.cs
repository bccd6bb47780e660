using System;

namespace DALRIZO.Realtime.ClientInterface
{
    /// <summary>
    /// Carries the namespace of the collector service contracts.
    /// </summary>
    public class DALRIZOServiceContractAttribute : Attribute
    {
        /// <summary>
        /// Namespace URI of the service contracts.
        /// </summary>
        public const string Namespace = Protocol.ServiceNamespace;
    }
}
