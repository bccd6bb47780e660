using System.Diagnostics.CodeAnalysis;

namespace DALRIZO.Realtime.ClientInterface.Utilities
{
    /// <summary>
    /// Namespace docs.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
    internal class NamespaceDoc
    {
    }
}
