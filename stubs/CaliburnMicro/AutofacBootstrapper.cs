// Stand-in for Caliburn.Micro.Autofac's AutofacBootstrapper<TRootViewModel>, which is not served:
// builds the Autofac container by the naming convention, hooks Caliburn.Micro's IoC to it and shows
// the root view model's view when the application starts.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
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
            var application = Application.Current;
            if (application != null)
                application.Startup += OnStartup;
            Configure();
            IoC.GetInstance = GetInstance;
            IoC.GetAllInstances = GetAllInstances;
            IoC.BuildUp = BuildUp;
        }

        protected global::Autofac.IContainer Container { get; private set; }

        /// <summary>
        /// Registers only view models whose namespace ends in "ViewModels" and views whose namespace
        /// ends in "Views".
        /// </summary>
        public bool EnforceNamespaceConvention { get; set; }

        protected virtual void ConfigureBootstrapper()
        {
            EnforceNamespaceConvention = true;
        }

        protected virtual void ConfigureContainer(ContainerBuilder builder)
        {
        }

        private void Configure()
        {
            ConfigureBootstrapper();

            var builder = new ContainerBuilder();
            var assembly = GetType().Assembly;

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
            builder.RegisterType<EventAggregator>().As<IEventAggregator>().SingleInstance();

            ConfigureContainer(builder);

            Container = builder.Build();
        }

        private bool HasNamespace(Type type, string suffix)
        {
            return !EnforceNamespaceConvention || (type.Namespace != null && type.Namespace.EndsWith(suffix, StringComparison.Ordinal));
        }

        private object GetInstance(Type service, string key)
        {
            object instance;
            if (string.IsNullOrWhiteSpace(key) ? Container.TryResolve(service, out instance) : Container.TryResolveNamed(key, service, out instance))
                return instance;
            throw new Exception(string.Format("Could not locate any instances of contract {0}.", key ?? service.Name));
        }

        private IEnumerable<object> GetAllInstances(Type service)
        {
            return ((System.Collections.IEnumerable)Container.Resolve(typeof(IEnumerable<>).MakeGenericType(service))).Cast<object>();
        }

        private void BuildUp(object instance)
        {
            Container.InjectProperties(instance);
        }

        private void OnStartup(object sender, StartupEventArgs e)
        {
            var windowManager = (WindowManager)Container.Resolve<IWindowManager>();
            windowManager.ShowWindow(Container.Resolve<TRootViewModel>());
        }
    }
}
