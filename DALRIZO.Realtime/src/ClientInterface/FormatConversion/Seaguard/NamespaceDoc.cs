using System.Diagnostics.CodeAnalysis;

namespace DALRIZO.Realtime.ClientInterface.FormatConversion.Seaguard
{
    /// <summary>
    /// Namespace docs.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
    internal class NamespaceDoc
    {
    }
}
