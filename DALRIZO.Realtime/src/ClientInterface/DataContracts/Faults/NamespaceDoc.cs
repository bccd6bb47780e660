namespace DALRIZO.Realtime.ClientInterface.DataContracts.Faults
{
    /// <summary>
    /// This is the namespace documentation for the Realtime CollectorSubscription service provider
    /// </summary>
    /// <remarks>
    /// The way VS 2010 handles documentation and namespaces, the CollectorSubscription service contract must be defined
    /// at some point. The RealtimeCollector service contract is defined in ClientInterface.
    /// This one is hence defined in this, otherwise unused namespace declaration.
    /// </remarks>
    class NamespaceDoc
    { }
}
