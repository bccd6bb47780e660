/*
 * Central error sink. Task faults and direct Handle calls are logged and published as an
 * ErrorLoggedEvent. Unhandled dispatcher and app-domain exceptions are logged and shown in a
 * message box instead of being published. The dispatcher handler then ends the process with exit
 * code 1.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using DALRIZO.DataStudio.Infrastructure;
using DALRIZO.DataStudio.Infrastructure.Evnts;
using Microsoft.Practices.Prism.Events;
using DALRIZO.Utilities;

namespace DALRIZO.DataStudio.Ribbon
{
  public class ExceptionHandler : IExceptionHandler
  {
    private readonly ILogger m_Logger;
    private readonly ErrorLoggedEvent m_ErrorLoggedEvent;


    public ExceptionHandler(ILogger logger, IEventAggregator eventAggregator)
    {
      m_Logger = logger;
      m_ErrorLoggedEvent = eventAggregator.GetEvent<ErrorLoggedEvent>();
    }

    public void LogTaskException(params Task[] tasks)
    {
      foreach (var task in tasks.Where(t => t.IsFaulted && t.Exception != null))
      {
        // Flatten unwraps nested AggregateExceptions, so each leaf exception is logged and
        // published on its own under the title TaskException.
        task.Exception.Flatten().InnerExceptions.ToList().ForEach(ex=>Handle(ex, "TaskException"));
      }
    }

    public void LogTaskException<T>(params Task<T>[] tasks)
    {
      // Array covariance lets the Task<T>[] pass as Task[].
      LogTaskException((Task[]) tasks);
    }

    public void Handle(Exception ex, string title, string message = "")
    {
      Handle(ex, title, message, false);
    }

    public void OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
    {
      Handle(e.Exception, "Critical Error", "A critical error has occured and the application will be closed", true);
      // Reached only after the modal message box has been dismissed.
      Environment.Exit(1);
    }

    public void OnAppDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
    {
      var ex = e.ExceptionObject as Exception;
      Handle(ex, "Critical Error", "A critical error has occured and the application will be closed", true);
    }

    private void Handle(Exception ex, string title, string message, bool popup)
    {
      string logText = title + ": " + message + Environment.NewLine + ex.Format();
      
      // The text is the argument of a "{0}" template, not the template itself, so braces in
      // exception text are not read as placeholders.
      m_Logger.Error("{0}", logText);

      // The popup shows only the title and message, without the exception details, and this path
      // publishes no event.
      if (popup)
        MessageBox.Show(message, title, MessageBoxButton.OK, MessageBoxImage.Hand);
      else
        m_ErrorLoggedEvent.Publish(new ErrorLoggedEventArgs { Message = logText, Error = ex });
    }
  }
}
