/*
 * Bindable classes that describe the ribbon: a TabData holds GroupData items, each group holds
 * ControlData items, and MenuButtonData and its subclasses hold nested controls. Every class
 * derives from Prism's NotificationObject and raises PropertyChanged through the expression
 * overload. Label, IsSelected and IsEnabled raise only when the value changes, while the other
 * setters raise on every assignment, even with the same value. Each collection is created once in
 * a constructor behind a private setter, so bindings keep one instance and see changes through
 * collection events.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;

using Microsoft.Practices.Prism.ViewModel;

namespace DALRIZO.DataStudio.Ribbon.ViewModels
{
    /// <summary>
    /// Bindable description of one ribbon control. Labels change after construction, so every
    /// property raises its change.
    /// </summary>
    public class ControlData : NotificationObject
    {
        private string m_Label;
        private Uri m_SmallImage;
        private Uri m_LargeImage;
        private ICommand m_Command;
        private object m_CommandParameter;

        public string Label
        {
            get { return m_Label; }
            set
            {
                // String inequality compares text, so assigning an equal string raises nothing.
                if (m_Label != value)
                {
                    m_Label = value;
                    RaisePropertyChanged(() => Label);
                }
            }
        }

        public Uri SmallImage
        {
            get { return m_SmallImage; }
            set
            {
                // Raises on every assignment, even when the Uri is unchanged.
                m_SmallImage = value;
                RaisePropertyChanged(() => SmallImage);
            }
        }

        public Uri LargeImage
        {
            get { return m_LargeImage; }
            set
            {
                m_LargeImage = value;
                RaisePropertyChanged(() => LargeImage);
            }
        }

        public ICommand Command
        {
            get { return m_Command; }
            set
            {
                m_Command = value;
                RaisePropertyChanged(() => Command);
            }
        }

        public object CommandParameter
        {
            get { return m_CommandParameter; }
            set
            {
                m_CommandParameter = value;
                RaisePropertyChanged(() => CommandParameter);
            }
        }
    }

    /// <summary>
    /// Adds no members beyond those of ControlData.
    /// </summary>
    public class ButtonData : ControlData
    {
    }

    public class TextBlockData : ControlData
    {
    }

    /// <summary>
    /// A button with a drop-down list of further controls.
    /// </summary>
    public class MenuButtonData : ControlData
    {
        public MenuButtonData()
        {
            // Created once here; the private setter keeps bound views on this same instance.
            ControlDataCollection = new ObservableCollection<ControlData>();
        }

        public ObservableCollection<ControlData> ControlDataCollection { get; private set; }
    }

    public class SplitButtonData : MenuButtonData
    {
        private bool m_IsCheckable;

        public bool IsCheckable
        {
            get { return m_IsCheckable; }
            set
            {
                m_IsCheckable = value;
                RaisePropertyChanged(() => IsCheckable);
            }
        }
    }

    /// <summary>
    /// The ribbon's application menu; its items are in ControlDataCollection.
    /// </summary>
    public class ApplicationMenuItemData : MenuButtonData
    {
    }

    public class GroupData : ControlData
    {
        public GroupData(string header)
        {
            // Goes through the Label setter, so the change is raised before any listener can be
            // attached.
            Label = header;
            // A group keeps its own collection and does not derive from MenuButtonData.
            ControlDataCollection = new ObservableCollection<ControlData>();
        }

        public ObservableCollection<ControlData> ControlDataCollection { get; private set; }
    }

    public class TabData : NotificationObject
    {
        private string m_Header;
        private bool m_IsSelected;
        /// <summary>
        /// Tabs start enabled, and IsSelected starts false.
        /// </summary>
        private bool m_IsEnabled = true;

        public TabData(string header)
        {
            Header = header;
            GroupDataCollection = new ObservableCollection<GroupData>();
        }

        public string Header
        {
            get { return m_Header; }
            set
            {
                m_Header = value;
                RaisePropertyChanged(() => Header);
            }
        }

        public ObservableCollection<GroupData> GroupDataCollection { get; private set; }

        public bool IsSelected
        {
            get { return m_IsSelected; }
            set
            {
                // Only a real change raises, so a binding that writes back the value it just read
                // causes no further notification.
                if (m_IsSelected != value)
                {
                    m_IsSelected = value;
                    RaisePropertyChanged(() => IsSelected);
                }
            }
        }

        public bool IsEnabled
        {
            get { return m_IsEnabled; }
            set
            {
                if (m_IsEnabled != value)
                {
                    m_IsEnabled = value;
                    RaisePropertyChanged(() => IsEnabled);
                }
            }
        }
    }

    /// <summary>
    /// A group of contextual tabs; the shell's ribbon defines none.
    /// </summary>
    public class ContextualTabGroupData : NotificationObject
    {
    }
}
