// Stand-in for the WPF package of Caliburn.Micro (IWindowManager / WindowManager), which is not served:
// a view-model-first window manager with only the members the code calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Autofac;

namespace Caliburn.Micro
{
    public interface IWindowManager
    {
        bool? ShowDialog(object rootModel, object context = null, IDictionary<string, object> settings = null);
    }

    /// <summary>
    /// Finds the view of a view model by name (namespace "...ViewModels" becomes "...Views", suffix
    /// "ViewModel" becomes "View"), builds it through the container when it is registered there,
    /// sets its DataContext to the view model and shows it in a window.
    /// </summary>
    public class WindowManager : IWindowManager
    {
        private readonly ILifetimeScope m_Scope;

        public WindowManager(ILifetimeScope scope)
        {
            m_Scope = scope;
        }

        public bool? ShowDialog(object rootModel, object context = null, IDictionary<string, object> settings = null)
        {
            var window = CreateWindow(rootModel, settings);
            window.Owner = InferOwner(window);
            return window.ShowDialog();
        }

        public void ShowWindow(object rootModel, object context = null, IDictionary<string, object> settings = null)
        {
            var window = CreateWindow(rootModel, settings);
            if (Application.Current != null && Application.Current.MainWindow == null)
                Application.Current.MainWindow = window;
            else
                window.Owner = InferOwner(window);
            window.Show();
        }

        public static Type LocateViewType(Type modelType)
        {
            var name = modelType.FullName.Replace(".ViewModels.", ".Views.");
            if (name.EndsWith("ViewModel", StringComparison.Ordinal))
                name = name.Substring(0, name.Length - "Model".Length);
            return modelType.Assembly.GetType(name);
        }

        private Window CreateWindow(object rootModel, IDictionary<string, object> settings)
        {
            var viewType = LocateViewType(rootModel.GetType());
            object view;
            if (viewType == null)
                view = new TextBlock { Text = string.Format("Cannot find view for {0}.", rootModel.GetType()) };
            else if (m_Scope.IsRegistered(viewType))
                view = m_Scope.Resolve(viewType);
            else
                view = Activator.CreateInstance(viewType);

            var window = view as Window ?? new Window
            {
                Content = view,
                SizeToContent = SizeToContent.WidthAndHeight,
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };
            // Set after construction, so views that hook DataContextChanged in their ctor see it.
            window.DataContext = rootModel;

            if (settings != null)
            {
                foreach (var pair in settings)
                {
                    var property = window.GetType().GetProperty(pair.Key);
                    if (property != null)
                        property.SetValue(window, pair.Value, null);
                }
            }
            return window;
        }

        private static Window InferOwner(Window window)
        {
            if (Application.Current == null)
                return null;
            var active = Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive)
                         ?? Application.Current.MainWindow;
            return active == window || (active != null && !active.IsLoaded) ? null : active;
        }
    }
}
