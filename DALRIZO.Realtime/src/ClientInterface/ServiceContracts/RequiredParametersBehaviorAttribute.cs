/*
 * Attached to a service contract, the attribute gives each operation that has a synchronous method
 * and a dispatch operation a parameter inspector. The inspector rejects the call with a
 * FaultException when an input is null at a position whose parameter lacks OptionalAttribute. The
 * required flags are worked out once, when the dispatch behavior is applied, and are then read on
 * every call. The client, binding and validation hooks do nothing.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace DALRIZO.Realtime.ClientInterface.ServiceContracts
{
    /// <summary>
    /// Service side contract behavior: rejects a request whose parameters are null, unless the
    /// parameter is flagged with <see cref="OptionalAttribute"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface | AttributeTargets.Class)]
    public class RequiredParametersBehaviorAttribute : Attribute, IContractBehavior
    {
        public void ApplyDispatchBehavior(ContractDescription contractDescription, ServiceEndpoint endpoint, DispatchRuntime dispatchRuntime)
        {
            foreach (OperationDescription operation in contractDescription.Operations)
            {
                // An operation without a SyncMethod, or with no dispatch operation of that name,
                // gets no inspector, so null inputs to it pass.
                if (operation.SyncMethod == null || !dispatchRuntime.Operations.Contains(operation.Name))
                    continue;
                // There is one flag per declared parameter, in declaration order, so flag i
                // matches inputs[i]; with inherit false only an attribute on the parameter itself
                // counts.
                bool[] required = operation.SyncMethod.GetParameters()
                    .Select(p => !p.IsDefined(typeof(OptionalAttribute), false)).ToArray();
                dispatchRuntime.Operations[operation.Name].ParameterInspectors.Add(new RequiredParametersInspector(required));
            }
        }

        public void AddBindingParameters(ContractDescription contractDescription, ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        { }

        public void ApplyClientBehavior(ContractDescription contractDescription, ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        { }

        public void Validate(ContractDescription contractDescription, ServiceEndpoint endpoint)
        { }

        private class RequiredParametersInspector : IParameterInspector
        {
            private readonly bool[] m_Required;

            public RequiredParametersInspector(bool[] required)
            {
                m_Required = required;
            }

            public object BeforeCall(string operationName, object[] inputs)
            {
                // Both bounds are checked, so a length mismatch never indexes past either array,
                // and any extra inputs go unchecked.
                for (int i = 0; i < inputs.Length && i < m_Required.Length; i++)
                {
                    // Positions in the message count from 1: a null second input to "Get" gives
                    // "Parameter 2 of Get is required."
                    if (m_Required[i] && inputs[i] == null)
                        throw new FaultException(string.Format("Parameter {0} of {1} is required.", i + 1, operationName));
                }
                return null;
            }

            public void AfterCall(string operationName, object[] outputs, object returnValue, object correlationState)
            { }
        }
    }
}
