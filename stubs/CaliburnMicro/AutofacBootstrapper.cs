// Stand-in for Caliburn.Micro.Autofac's AutofacBootstrapper<TRootViewModel>, which is not served:
// builds the Autofac container by the naming convention, hooks Caliburn.Micro's IoC to it and shows
// the root view model's view when the application starts.
using System;
using System.ComponentModel;
using System.Windows;
using Autofac;

namespace Caliburn.Micro.Autofac
{
    public class AutofacBootstrapper<TRootViewModel>
    {
        /// <summary>
        /// Built from the App.xaml resources: the container is configured here, and the root view
        /// is shown on Application.Startup.
        /// </summary>
        public AutofacBootstrapper()
        {
            Application.Current.Startup += OnStartup;
            Configure();
            IoC.GetInstance = (service, key) => Container.Resolve(service);
        }

        private global::Autofac.IContainer Container { get; set; }

        /// <summary>
        /// Registers only view models whose namespace ends in "ViewModels" and views whose namespace
        /// ends in "Views".
        /// </summary>
        public bool EnforceNamespaceConvention { get; set; }

        protected virtual void ConfigureBootstrapper()
        {
        }

        protected virtual void ConfigureContainer(ContainerBuilder builder)
        {
        }

        private void Configure()
        {
            ConfigureBootstrapper();

            var builder = new ContainerBuilder();
            var assembly = GetType().Assembly;

            // Only view models that notify changes; the application registers the others (the
            // chart view models) itself.
            builder.RegisterAssemblyTypes(assembly)
                   .Where(type => type.Name.EndsWith("ViewModel", StringComparison.Ordinal)
                                  && HasNamespace(type, "ViewModels")
                                  && typeof(INotifyPropertyChanged).IsAssignableFrom(type))
                   .AsSelf()
                   .InstancePerDependency();

            builder.RegisterAssemblyTypes(assembly)
                   .Where(type => type.Name.EndsWith("View", StringComparison.Ordinal) && HasNamespace(type, "Views"))
                   .AsSelf()
                   .InstancePerDependency();

            builder.RegisterType<WindowManager>().As<IWindowManager>().SingleInstance();

            ConfigureContainer(builder);

            Container = builder.Build();
        }

        private bool HasNamespace(Type type, string suffix)
        {
            return !EnforceNamespaceConvention || (type.Namespace != null && type.Namespace.EndsWith(suffix, StringComparison.Ordinal));
        }

        private void OnStartup(object sender, StartupEventArgs e)
        {
            var windowManager = (WindowManager)Container.Resolve<IWindowManager>();
            windowManager.ShowWindow(Container.Resolve<TRootViewModel>());
        }
    }
}
