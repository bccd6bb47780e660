/*
 * Sets up the Caliburn.Micro bootstrapper on an Autofac container, with ShellViewModel as the root
 * view model. ConfigureContainer builds the logger by hand before registering it, registers shared
 * services as single instances and per-use objects as new instances per resolve, and scans the
 * data and model assemblies for importers, exporters and point statistic providers.
 */
using System;
using System.Linq;
using System.Windows;

using Autofac;

using Caliburn.Micro.Autofac;

using BitFactory.Logging;

using DALRIZO.DataStudio.Data;
using DALRIZO.DataStudio.Data.Project;
using DALRIZO.DataStudio.DataAccess;
using DALRIZO.DataStudio.DataAccess.Repository;
using DALRIZO.DataStudio.Infrastructure;
using DALRIZO.DataStudio.Model;
using DALRIZO.DataStudio.Ribbon.Logging;
using DALRIZO.DataStudio.Ribbon.ViewModels;

using Microsoft.Practices.Prism.Events;

namespace DALRIZO.DataStudio.Ribbon
{
    public class Bootstrapper : AutofacBootstrapper<ShellViewModel>
    {
        #region Protected Methods

        protected override void ConfigureBootstrapper()
        {
            base.ConfigureBootstrapper();
            // Set after the base call so it overrides the base default; the base bootstrapper
            // applies this namespace check when it registers views and view models by convention.
            EnforceNamespaceConvention = true;
        }

        protected override void ConfigureContainer(ContainerBuilder builder)
        {
            base.ConfigureContainer(builder);

            var applicationResources = new ApplicationResources();
            var loggingFactory = new LoggerFactory(applicationResources);
            var logger = loggingFactory.Create();
            // Matches an argument that equals "debug" in any letter case, such as "Debug" or
            // "DEBUG", but not one that only contains it, such as "-debug".
            var debugConsole = Environment.GetCommandLineArgs().Select(s => s.ToUpperInvariant()).Contains("DEBUG");
            var logManager = new LogManager(logger, debugConsole);

            // The raw Logger and the LogManager that wraps it are separate registrations, so
            // ILogger consumers get the wrapper that also knows about the debug console flag.
            builder.RegisterInstance(logger).As<Logger>().SingleInstance();
            builder.RegisterInstance(logManager).As<ILogger>().SingleInstance();

            // An instance registration is shared by every resolve, so the same
            // ApplicationResources object is also the one the logger factory was given.
            builder.RegisterInstance(applicationResources).AsSelf().As<IApplicationResources>();

            builder.RegisterType<AvailableFeatures>().AsSelf().As<IAvailableFeatures>().SingleInstance();

            builder.RegisterType<EventAggregator>().As<IEventAggregator>().SingleInstance();

            builder.RegisterType<ApplicationRepository>().AsSelf().As<IApplicationRepository>().SingleInstance();
            // InstancePerDependency gives every consumer its own repository, while the application
            // repository above is shared.
            builder.RegisterType<ProjectRepository>().As<IProjectRepository>().InstancePerDependency();
            builder.RegisterType<Repository>().As<IRepository>().InstancePerDependency();
            builder.RegisterType<ExceptionHandler>().As<IExceptionHandler>().InstancePerDependency();
            builder.RegisterType<DataStudioSettings>().AsSelf().As<IDataStudioSettings>().SingleInstance();
            builder.RegisterType<DataStudioProject>().AsSelf().InstancePerDependency();
            builder.RegisterType<Dataset>().AsSelf().InstancePerDependency();
            // Registrations with no lifetime call use Autofac's default, a new instance for each
            // resolve, like the explicit InstancePerDependency lines.
            builder.RegisterType<ParameterSeries>().AsSelf();
            builder.RegisterType<ParameterSeriesStrongReferenceWrapper>().AsSelf();
            builder.RegisterType<ChartViewModel>().AsSelf();
            builder.RegisterType<ArrayValueChartViewModel>().AsSelf();

            var dataAssembly = System.Reflection.Assembly.GetAssembly(typeof (DataModule));

            // Every concrete type in the data assembly that implements IDataImporter or
            // IDataExporter is registered as one shared instance, so resolving a collection of
            // them returns all importers or all exporters.
            builder.RegisterAssemblyTypes(dataAssembly).AssignableTo<Data.DataImport.IDataImporter>().As<Data.DataImport.IDataImporter>().SingleInstance();
            builder.RegisterAssemblyTypes(dataAssembly).AssignableTo<Data.DataExport.IDataExporter>().As<Data.DataExport.IDataExporter>().SingleInstance();

            var modelAssembly = System.Reflection.Assembly.GetAssembly(typeof (Dataset));

            // Point statistic providers from the model assembly get a new instance on each
            // resolve.
            builder.RegisterAssemblyTypes(modelAssembly).AssignableTo<IPointStatisticProvider>().As<IPointStatisticProvider>();
        }

        #endregion Protected Methods
    }
}
