namespace DALRIZO.Realtime.ClientInterface.ServiceContracts
{
    /// <summary>
    /// The way VS 2010 handles documentation and namespaces, the CollectorSubscription service contract must be defined
    /// at some point. The RealtimeCollector service contract is defined in ClientInterface.
    /// This one is hence defined in this, otherwise unused namespace declaration.
    /// </summary>
    class NamespaceDoc
    { }
}
