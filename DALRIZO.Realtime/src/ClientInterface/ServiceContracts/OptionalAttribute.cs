using System;
using System.Linq;

namespace DALRIZO.Realtime.ClientInterface.ServiceContracts
{
    /// <summary>
    /// Flags that the method parameter can be omitted from a request.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    class OptionalAttribute : Attribute
    { }

}
