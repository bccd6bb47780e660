// Stand-in for the WPF package of Caliburn.Micro (IWindowManager / WindowManager), which is not served:
// a view-model-first window manager with only the members the code calls.
using System;
using System.Linq;
using System.Windows;
using Autofac;

namespace Caliburn.Micro
{
    public interface IWindowManager
    {
        bool? ShowDialog(object rootModel);
    }

    /// <summary>
    /// Finds the view of a view model by name (namespace "...ViewModels" becomes "...Views", suffix
    /// "ViewModel" becomes "View"), builds that window through the container, sets its DataContext
    /// to the view model and shows it.
    /// </summary>
    public class WindowManager : IWindowManager
    {
        private readonly ILifetimeScope m_Scope;

        public WindowManager(ILifetimeScope scope)
        {
            m_Scope = scope;
        }

        public bool? ShowDialog(object rootModel)
        {
            var window = CreateWindow(rootModel);
            window.Owner = InferOwner();
            return window.ShowDialog();
        }

        /// <summary>
        /// Shows the root view model's window as the application's main window.
        /// </summary>
        public void ShowWindow(object rootModel)
        {
            var window = CreateWindow(rootModel);
            Application.Current.MainWindow = window;
            window.Show();
        }

        private static Type LocateViewType(Type modelType)
        {
            var name = modelType.FullName.Replace(".ViewModels.", ".Views.");
            if (name.EndsWith("ViewModel", StringComparison.Ordinal))
                name = name.Substring(0, name.Length - "Model".Length);
            return modelType.Assembly.GetType(name);
        }

        private Window CreateWindow(object rootModel)
        {
            // Every view shown this way is a Window.
            var window = (Window)m_Scope.Resolve(LocateViewType(rootModel.GetType()));
            // Set after construction, so views that hook DataContextChanged in their ctor see it.
            window.DataContext = rootModel;
            return window;
        }

        private static Window InferOwner()
        {
            return Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive) ?? Application.Current.MainWindow;
        }
    }
}
