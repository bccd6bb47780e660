/*
 * Pairs a fixed item with a selection flag that notifies bound views when it changes.
 */
using System.ComponentModel;

namespace DALRIZO.DataStudio.Utilities.Classes
{
    /// <summary>
    /// Wraps an item of a SelectionList with its selection state.
    /// </summary>
    public class SelectionItem<T> : INotifyPropertyChanged
    {
        private bool m_IsSelected;

        public SelectionItem(T item)
        {
            Item = item;
        }

        public T Item { get; private set; }

        public bool IsSelected
        {
            get { return m_IsSelected; }
            set
            {
                // Only a real change raises PropertyChanged, so setting true twice notifies once.
                // The handler is copied before the null check.
                if (m_IsSelected != value)
                {
                    m_IsSelected = value;
                    var handler = PropertyChanged;
                    if (handler != null) handler(this, new PropertyChangedEventArgs("IsSelected"));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
