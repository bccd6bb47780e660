/*
 * Base class for tabs, with a header, an optional multi-line header, an image and a closeable
 * flag. Each property raises a change notification only when its value changes. Derived tabs can
 * override the closing hook and the dataset check, which by default do nothing and return false.
 */
using System;
using System.Collections.Generic;

using Microsoft.Practices.Prism.ViewModel;

namespace DALRIZO.DataStudio.Ribbon.ViewModels
{
    public abstract class TabViewModel : NotificationObject
    {
        private bool m_Closeable;
        private string m_Header;
        private Uri m_ImageSource;
        private IEnumerable<SelectedParameterInfo> m_MultiLineHeader;

        public string Header
        {
            get
            {
                return m_Header;
            }
            protected set
            {
                if (m_Header != value)
                {
                    m_Header = value;
                    RaisePropertyChanged(() => Header);
                }
            }
        }

        public IEnumerable<SelectedParameterInfo> MultiLineHeader
        {
            get
            {
                return m_MultiLineHeader;
            }
            protected set
            {
                // Compares references, so assigning the same collection instance again raises no
                // notification even if its contents changed; UpdateMultiLineHeader covers that
                // case.
                if (!ReferenceEquals(m_MultiLineHeader, value))
                {
                    m_MultiLineHeader = value;
                    RaisePropertyChanged(() => MultiLineHeader);
                }
            }
        }

        public Uri ImageSource
        {
            get
            {
                return m_ImageSource;
            }
            set
            {
                if (m_ImageSource != value)
                {
                    m_ImageSource = value;
                    RaisePropertyChanged(() => ImageSource);
                }
            }
        }

        public bool Closeable
        {
            get
            {
                return m_Closeable;
            }
            protected set
            {
                if (m_Closeable != value)
                {
                    m_Closeable = value;
                    RaisePropertyChanged(() => Closeable);
                }
            }
        }

        /// <summary>
        /// Raises the notification without replacing the collection, for headers whose items were
        /// changed in place.
        /// </summary>
        protected virtual void UpdateMultiLineHeader()
        {
            RaisePropertyChanged(() => MultiLineHeader);
        }

        public virtual void TabClosing()
        {
        }

        /// <summary>
        /// Returns false unless a derived tab overrides it to report that it shows the given
        /// dataset.
        /// </summary>
        public virtual bool UsesDataset(DatasetViewModel dataset)
        {
            return false;
        }
    }
}
