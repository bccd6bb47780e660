using System.Security;

using DALRIZO.Realtime.ClientInterface.DataContracts;
using DALRIZO.Realtime.ClientInterface.DataContracts.Notifications;
using DALRIZO.Realtime.ClientInterface.DataContracts.Results;

namespace DALRIZO.Realtime.ClientInterface.Clients
{
    /// <summary>
    /// Represents a base (abstract) interface for communicating with a connection
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
