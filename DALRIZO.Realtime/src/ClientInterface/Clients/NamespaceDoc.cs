using System.Security;

using DALRIZO.Realtime.ClientInterface.DataContracts;
using DALRIZO.Realtime.ClientInterface.DataContracts.Notifications;

namespace DALRIZO.Realtime.ClientInterface.Clients
{
    /// <summary>
    /// Represents a base (abstract) interface for communicating with a connection
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
