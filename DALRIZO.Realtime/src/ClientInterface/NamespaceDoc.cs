/*
 * Declares an empty internal class with no members in this namespace.
 */
namespace DALRIZO.Realtime.ClientInterface
{
    internal class NamespaceDoc
    {
    }
}
