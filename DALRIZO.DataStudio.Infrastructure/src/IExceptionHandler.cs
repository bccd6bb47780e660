/*
 * Contract for reporting exceptions from tasks, from caught exceptions with a title and optional
 * message, and from WPF dispatcher and AppDomain unhandled-exception events.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace DALRIZO.DataStudio.Infrastructure
{
    public interface IExceptionHandler
    {
        void LogTaskException(params Task[] tasks);

        void LogTaskException<T>(params Task<T>[] tasks);

        void Handle(Exception ex, string title, string message = "");

        void OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e);

        void OnAppDomainUnhandledException(object sender, UnhandledExceptionEventArgs e);
    }
}
