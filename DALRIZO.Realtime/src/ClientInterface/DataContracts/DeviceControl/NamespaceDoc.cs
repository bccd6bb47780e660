using System.Diagnostics.CodeAnalysis;

namespace DALRIZO.Realtime.ClientInterface.DataContracts.DeviceControl
{
    /// <summary>
    /// Namespace docs.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
    internal class NamespaceDoc
    {
    }
}
