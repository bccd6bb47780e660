using System.Collections.Generic;

namespace Microsoft.Shell
{
  /// <summary>
  /// Interface that must be implemented by your WPF application class.
  /// </summary>
  public interface ISingleInstanceApp
  {
    /// <summary> 
    /// Gets called when a secondary instance has signaled the master process
    /// of its command line arguments. 
    /// </summary>
    /// <param name="args">
    /// The command line arguments of the main instance.
    /// </param> 
    /// <returns>
    /// True to signal to the secondary instance that the main instance has handled the secondary instances command line arguments. 
    /// </returns> 
    bool SignalExternalCommandLineArgs(IList<string> args);
  }

}
