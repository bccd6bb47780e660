/*
 * A base for tree list items that holds a nullable check state and an expanded flag. Each raises a
 * property change notification only when the new value differs from the old one. Both properties
 * are virtual, so subclasses can extend them.
 */
using Microsoft.Practices.Prism.ViewModel;

namespace DALRIZO.DataStudio.Utilities.Classes
{
    public abstract class TreeListItem : NotificationObject, ICheckable, IExpandeble
    {
        /// <summary>
        /// The check state starts as false rather than null; null is a third possible value.
        /// </summary>
        private bool? m_IsChecked = false;
        private bool m_IsExpanded;

        public virtual bool IsExpanded
        {
            get { return m_IsExpanded; }
            set
            {
                if (m_IsExpanded != value)
                {
                    m_IsExpanded = value;
                    RaisePropertyChanged(() => IsExpanded);
                }
            }
        }

        public virtual bool? IsChecked
        {
            get { return m_IsChecked; }
            set
            {
                if (m_IsChecked != value)
                {
                    m_IsChecked = value;
                    RaisePropertyChanged(() => IsChecked);
                }
            }
        }
    }
}
