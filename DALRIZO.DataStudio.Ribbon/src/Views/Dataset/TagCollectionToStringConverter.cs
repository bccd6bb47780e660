/*
 * Turns a tag collection into display text by joining tag names with a comma and a space; for
 * example, tags A and B become "A, B".
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

using System.Windows.Data;
using DALRIZO.DataStudio.Data.Project.Model;

namespace DALRIZO.DataStudio.Ribbon.Views.Dataset
{
    public class TagCollectionToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only an ObservableCollection of TagDefinition is converted; null, any other type or
            // an empty collection yields an empty string.
            var collection = value as ObservableCollection<TagDefinition>;

            if (collection != null)
            {
                return string.Join(", ", collection.Select(t=>t.TagName));
                
            }
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Converting back is not supported and throws, so the binding can only be used one
            // way.
            throw new NotImplementedException();
        }
    }
}
