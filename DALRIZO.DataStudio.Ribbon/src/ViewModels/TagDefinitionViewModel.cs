/*
 * Wraps one TagDefinition for editing in a list. The model object is changed in place, each
 * accepted name change is passed to the update callback, and the delete callback gets the same
 * object.
 */
using System;
using System.Windows.Input;
using DALRIZO.DataStudio.Data.Project.Model;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.ViewModel;

namespace DALRIZO.DataStudio.Ribbon.ViewModels
{
    /// <summary>
    /// One tag in the tag configuration. Name edits are written through the update callback;
    /// read-only tags cannot be edited or deleted.
    /// </summary>
    public class TagDefinitionViewModel : NotificationObject
    {
        private readonly TagDefinition m_Tag;
        private readonly Action<TagDefinition> m_Update;
        private long m_UseCount;

        public TagDefinitionViewModel(TagDefinition tag, Action<TagDefinition> update, Action<TagDefinition> delete)
        {
            m_Tag = tag;
            m_Update = update;
            // Delete is enabled only while IsEditable holds, that is, while ReadOnly is 0. The
            // callback receives the wrapped tag itself, not a copy made here.
            DeleteCommand = new DelegateCommand(() => delete(m_Tag), () => IsEditable);
        }

        public bool IsEditable
        {
            get { return m_Tag.ReadOnly == 0; }
        }

        public string Name
        {
            get { return m_Tag.TagName; }
            set
            {
                if (IsEditable && m_Tag.TagName != value)
                {
                    m_Tag.TagName = value;
                    m_Update(m_Tag);
                }
                // Raised even when the edit is refused or the name is unchanged, so a bound editor
                // reads the getter again and shows the stored name instead of the rejected text.
                RaisePropertyChanged(() => Name);
            }
        }

        public long UseCount
        {
            get { return m_UseCount; }
            set
            {
                m_UseCount = value;
                RaisePropertyChanged(() => UseCount);
            }
        }

        public ICommand DeleteCommand { get; private set; }
    }
}
