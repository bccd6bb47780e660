/*
 * Prism event whose payload pairs a message string with an Exception for subscribers to receive.
 */
using System;
using Microsoft.Practices.Prism.Events;

namespace DALRIZO.DataStudio.Infrastructure.Evnts
{
    public class ErrorLoggedEventArgs
    {
        public string Message { get; set; }

        public Exception Error { get; set; }
    }

    public class ErrorLoggedEvent : CompositePresentationEvent<ErrorLoggedEventArgs> {}
}
