using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Globalization;

namespace DALRIZO.Utilities
{
    /// <summary>
    /// Array helpers return a new array and never change the one passed in, so callers must keep
    /// the result. For example, data = {1, 2} with item 3 gives {1, 2, 3}. A null array throws from
    /// the List constructor.
    /// </summary>
    public static class ExtensionMethods
    {
        public static T[] Add<T>(this T[] data, T item)
        {
            // As there is no build version of the array, this is the only way to do it.
            List<T> list = new List<T>(data) { item };
            return list.ToArray();
        }

        /// <summary>
        /// Only the first element equal to item is dropped. If there is no match, the result is a
        /// copy of the same length. For example, {1, 2, 1} without 1 gives {2, 1}.
        /// </summary>
        public static T[] Remove<T>(this T[] data, T item)
        {
            // As there is no build version of the array, this is the only way to do it.
            List<T> list = new List<T>(data);
            list.Remove(item);
            return list.ToArray();
        }

        /// <summary>
        /// Sub-items hold their own colours, so every cell is set as well as the row.
        /// </summary>
        public static void SetBackgroundColor(this ListViewItem item, Color color)
        {
            item.BackColor = color;
            // To make sure that ALL cells is colored.
            foreach (ListViewItem.ListViewSubItem subItem in item.SubItems)
                subItem.BackColor = color;
        }

        public static void SetForegroundColor(this ListViewItem item, Color color)
        {
            item.ForeColor = color;
            // To make sure that ALL cells is colored.
            foreach (ListViewItem.ListViewSubItem subItem in item.SubItems)
                subItem.ForeColor = color;
        }

        public static void SetColor(this ListViewItem item, Color backgroundColor, Color foregroundColor)
        {
            item.BackColor = backgroundColor;
            item.ForeColor = foregroundColor;
            // To make sure that ALL cells is colored.
            foreach (ListViewItem.ListViewSubItem subItem in item.SubItems)
            {
                subItem.BackColor = backgroundColor;
                subItem.ForeColor = foregroundColor;
            }
        }

        public static String ToInvString(this Int32 value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        public static String ToInvString(this Int32 value, String format)
        {
            return value.ToString(format, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The invariant culture keeps the output stable whatever the user's locale is. For
        /// example, 1234.5 always gives "1234.5", never "1234,5".
        /// </summary>
        public static String ToInvString(this Double value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        public static String ToInvString(this Double value, String format)
        {
            return value.ToString(format, CultureInfo.InvariantCulture);
        }

        public static String ToInvString(this DateTime value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        public static String ToInvString(this DateTime value, String format)
        {
            return value.ToString(format, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Being an extension method, this can be called on a null reference without throwing, and
        /// it returns true for null.
        /// </summary>
        public static bool IsNullOrEmpty(this String input)
        {
            return String.IsNullOrEmpty(input);
        }

        public static bool IsNotNullOrEmpty(this String input)
        {
            return !String.IsNullOrEmpty(input);
        }

        /// <summary>
        /// Initializes the file dialog path.
        /// </summary>
        /// <param name="dialog">The FileDialog object</param>
        /// <param name="selectedPath">A file path</param>
        /// <param name="defaultFolder">Initial folder that will be used if input selectedPath is empty.</param>
        /// <param name="defaultFileName">Initial filename that will be used if input selectedPath is empty.</param>
        public static void InitPath(this FileDialog dialog, String selectedPath, Environment.SpecialFolder defaultFolder, String defaultFileName)
        {
            if (String.IsNullOrEmpty(selectedPath))
            {
                dialog.InitialDirectory = Environment.GetFolderPath(defaultFolder);
                dialog.FileName = defaultFileName;
                return;
            }

            // For "C:\data\" the directory is "C:\data" and the file name is empty, so
            // defaultFileName is used. For a root or bare file name the directory is null or
            // empty.
            String path = Path.GetDirectoryName(selectedPath);
            String filename = Path.GetFileName(selectedPath);
            // A directory that no longer exists falls back to the special folder, but the file
            // name from selectedPath is still kept.
            if (String.IsNullOrEmpty(path) == false && Directory.Exists(path))
                dialog.InitialDirectory = path;
            else
                dialog.InitialDirectory = Environment.GetFolderPath(defaultFolder);

            // As InitialDirectory MUST be set before setting FileName
            dialog.FileName = String.IsNullOrEmpty(filename) ? defaultFileName : filename;
        }

        /// <summary>
        /// Initializes the folder folder dialog path.
        /// </summary>
        /// <param name="dialog">The FolderBrowserDialog object</param>
        /// <param name="selectedFolder">A folder path</param>
        /// <param name="defaultFolder">Initial folder that will be used if input selectedPath is empty.</param>
        public static void InitPath(this FolderBrowserDialog dialog, String selectedFolder, Environment.SpecialFolder defaultFolder)
        {
            // A folder that was deleted since it was saved falls back to the special folder rather
            // than being shown.
            if ((String.IsNullOrEmpty(selectedFolder)) || (Directory.Exists(selectedFolder) == false))
            {
                dialog.SelectedPath = Environment.GetFolderPath(defaultFolder);
                return;
            }

            dialog.SelectedPath = selectedFolder;
        }
    }
}
