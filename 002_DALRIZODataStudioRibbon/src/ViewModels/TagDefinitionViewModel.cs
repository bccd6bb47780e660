using System;
using System.Windows.Input;
using System.Windows.Media;
using DALRIZO.DataStudio.Data.Project.Model;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.ViewModel;

namespace DALRIZO.DataStudio.Ribbon.ViewModels
{
    /// <summary>
    /// One tag in the tag configuration. Name and colour edits are written through the update
    /// callback; read-only tags cannot be edited or deleted.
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
            DeleteCommand = new DelegateCommand(() => delete(m_Tag), () => IsEditable);
        }

        public TagDefinition Tag
        {
            get { return m_Tag; }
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
                RaisePropertyChanged(() => Name);
            }
        }

        /// <summary>
        /// The tag's ARGB colour; 0 means the chart picks one from its palette.
        /// </summary>
        public Color Color
        {
            get
            {
                var argb = (int)m_Tag.Color;
                return Color.FromArgb((byte)(argb >> 24), (byte)(argb >> 16), (byte)(argb >> 8), (byte)argb);
            }
            set
            {
                var argb = (long)(uint)(value.A << 24 | value.R << 16 | value.G << 8 | value.B);
                if (IsEditable && m_Tag.Color != argb)
                {
                    m_Tag.Color = argb;
                    m_Update(m_Tag);
                }
                RaisePropertyChanged(() => Color);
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
