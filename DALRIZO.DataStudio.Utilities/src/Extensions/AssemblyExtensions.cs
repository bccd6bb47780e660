/*
 * Reads an assembly's embedded manifest resource by name and returns it as text.
 */
using System;
using System.IO;
using System.Reflection;

namespace DALRIZO.DataStudio.Utilities.Extensions
{
    public static class AssemblyExtensions
    {
        public static string GetEmbeddedResourceText(this Assembly assembly, string resource)
        {
            // GetManifestResourceStream returns null for an unknown, case-mismatched name, and
            // StreamReader then throws ArgumentNullException. Disposing the reader also closes the
            // resource stream.
            using (var streamReader = new StreamReader(GetEmbeddedResource(assembly, resource)))
            {
                return streamReader.ReadToEnd();
            }
        }

        private static Stream GetEmbeddedResource(this Assembly assembly, string resource)
        {
            if (assembly == null)
            {
                throw new ArgumentNullException("assembly");
            }
            return assembly.GetManifestResourceStream(resource);
        }
    }
}
