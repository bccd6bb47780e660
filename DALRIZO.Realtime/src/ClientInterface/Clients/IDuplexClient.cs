namespace DALRIZO.Realtime.ClientInterface.Clients
{
    using System;

    /// <summary>
    /// Defines an interface for duplex clients.
    /// </summary>
    /// <devdoc>
    /// For reference,
    /// http://msdn.microsoft.com/en-us/library/ee321515.aspx,
    /// http://msdn.microsoft.com/en-us/library/ms731377.aspx,
    /// http://msdn.microsoft.com/en-us/library/ee321523.aspx.
    ///  
    /// In short (quote): By default, a WCF client expects a service operation response to a 
    /// request within a one-minute period of the client sending the request; otherwise, 
    /// an exception is raised. The client may or may not receive an exception even after a service
    /// operation completes successfully. By default, a WCF service should complete its processing 
    /// within a one-minute period; otherwise, an exception is raised and the client may or may not 
    /// receive this exception. A WCF client or service can run for an hour by default. An exception 
    /// is thrown after one clock hour has passed and the client or service has not closed its 
    /// connection. You can adjust these timeout values to suit the needs of your application, 
    /// according to the following rules:
    /// 
    /// Allow the timeout to a remote client connection within an application On BasicHttpBinding,
    /// NetTcpBinding, NetNamedPipeBinding, WSHttpBinding, WSFederationHttpBinding, 
    /// NetMsmqBinding, NetPeerTcpBinding, WSDualHttpBinding, ServiceHost and 
    /// ClientBase<TChannel>. It is defined on the Binding.SendTimeout property and must end with a 
    /// TimeoutException when not confirmed within the timeout period.
    /// 
    /// Allow the timeout to calls on a remote or local client connection within an application On 
    /// BasicHttpBinding, NetTcpBinding, NetNamedPipeBinding, WSHttpBinding, 
    /// WsFederationHttpBinding, NetMsmqBinding, NetPeerTcpBinding and WSDualHttpBinding. 
    /// It is defined on the Binding.CloseTimeout property and must end with a TimeoutException
    /// when not confirmed within the timeout period. On ServiceHost and ClientBase<TChannel>,
    /// the timeout is defined differently. It is defined on the ServiceHost.CloseTimeout and 
    /// System.ServiceModel.DuplexChannelFactory<TChannel>.CloseTimeout properties. Similarly, this 
    /// timeout must end with a TimeoutException when not confirmed within the timeout 
    /// period.
    /// </devdoc>
    public interface IDuplexClient
    {
        /// <summary>
        /// Stops waiting for a pending response from the service.
        /// </summary>
        void AbortWaitForResponse();

        /// <summary>
        /// Extends the time the client waits for a response by the given span.
        /// </summary>
        void IncreaseResponseTimeout(TimeSpan time);
    }
}
