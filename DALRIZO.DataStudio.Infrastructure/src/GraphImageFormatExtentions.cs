/*
 * Builds a file dialog filter string from an EGraphImageFormat, using the enum name as label and
 * its lowercase form as extension.
 */
using System;

namespace DALRIZO.DataStudio.Infrastructure
{
    public static class GraphImageFormatExtentions
    {
        public static string GraphImageFormatToSaveFileFilter(this EGraphImageFormat format)
        {
            string fullName = Enum.GetName(typeof (EGraphImageFormat), format);
            string fileExtention = fullName.ToLowerInvariant();

            // Flash is the one case whose extension differs from its name, so Flash gives "Flash
            // files|*.swf|All files|*.*", while Png gives "Png files|*.png|All files|*.*".
            if (format == EGraphImageFormat.Flash)
            {
                fileExtention = "swf";
            }

            return String.Format("{0} files|*.{1}|All files|*.*", fullName, fileExtention);
        }
    }
}
