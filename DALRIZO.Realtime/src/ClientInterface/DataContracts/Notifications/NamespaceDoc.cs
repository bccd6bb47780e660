/*
 * Declares an empty internal class in this namespace, with no members.
 */
namespace DALRIZO.Realtime.ClientInterface.DataContracts.Notifications
{
    class NamespaceDoc
    {
    }
}
