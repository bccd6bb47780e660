/*
 * Gives each test its own folder under the system temp path, removed with its contents on dispose.
 */
using System;
using System.IO;

namespace DALRIZO.Realtime.Tests
{
    /// <summary>A fresh folder under the temp path, deleted on dispose.</summary>
    internal sealed class TempFolder : IDisposable
    {
        public TempFolder()
        {
            // The "N" GUID format is 32 hex digits without hyphens, so instances get distinct
            // folders.
            Root = Path.Combine(Path.GetTempPath(), "rt-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Root);
        }

        public string Root { get; private set; }

        public string Sub(string name)
        {
            // Only builds the path; nothing is created.
            return Path.Combine(Root, name);
        }

        public void Dispose()
        {
            // Only IOException is swallowed; other exceptions still propagate.
            try { Directory.Delete(Root, true); } catch (IOException) { }
        }
    }
}
