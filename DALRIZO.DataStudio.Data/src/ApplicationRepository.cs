/*
 * Keeps application-wide data, settings and the recent-project list, in a database file at the
 * path given by the application resources. The constructor opens the file through the supplied
 * factory and installs the embedded schema when the file did not exist yet. It then seeds the id
 * controller from the maximum id of each table. New rows get their ids from that controller before
 * insertion, and each project change raises a change notice for RecentProjects so bound views
 * query it again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using DALRIZO.DataStudio.Data.Application;
using DALRIZO.DataStudio.Data.Application.Model;
using DALRIZO.DataStudio.DataAccess;
using DALRIZO.DataStudio.Infrastructure;
using DALRIZO.DataStudio.Utilities.Extensions;
using Microsoft.Practices.Prism.ViewModel;

namespace DALRIZO.DataStudio.Data
{
    public class ApplicationRepository : NotificationObject, IApplicationRepository
    {
        #region Private

        private readonly IApplicationResources m_ApplicationResources;

        private readonly IExceptionHandler m_ExceptionHandler;

        private readonly IRepository m_Repos;

        private readonly ApplicationNextIdController m_NextIdController;

        private ObservableCollection<ProjectInfo> m_RecentProjects;

        #endregion

        public ApplicationRepository(Func<string, IRepository> reposFactory, IApplicationResources applicationResources, IExceptionHandler exceptionHandler)
        {
            m_ApplicationResources = applicationResources;
            m_ExceptionHandler = exceptionHandler;

            // create the application database
            var path = m_ApplicationResources.ApplicationDataRepositoryPath;

            // The file's existence is recorded before the factory runs, so the schema is installed
            // only for a database that was not there before opening.
            var createSchema = false;
            if (!File.Exists(path))
            {
                createSchema = true;
            }

            m_Repos = reposFactory(path);

            if (createSchema)
            {
                InstallSchema();
            }

            m_NextIdController = new ApplicationNextIdController();
            // Seeded after any schema install so the per-type maximum ids are read from existing
            // tables; later ids are handed out from these values in memory.
            m_NextIdController.RefreshDictionary(s => m_Repos.GetMaxId(s));

            m_RecentProjects = new ObservableCollection<ProjectInfo>();
        }

        #region Private methods

        private void InstallSchema()
        {
            var assembly = Assembly.GetAssembly(typeof (ApplicationRepository));
            var sql = assembly.GetEmbeddedResourceText("DALRIZO.DataStudio.Data.Application.Model.Sql.DBSchema.sql");

            m_Repos.ExecuteNonQuery(sql);
        }

        #endregion

        #region IApplicationRepository

        public IEnumerable<Setting> Settings
        {
            get
            {
                return m_Repos.Query<Setting>("select * from Setting ORDER BY Name");
            }
        }

        public ObservableCollection<ProjectInfo> RecentProjects
        {
            get
            {
                // Builds a new collection from a fresh query on every get, newest LastAccessed
                // first, so after a change notice bindings read the current rows.
                return new ObservableCollection<ProjectInfo>(m_Repos.Query<ProjectInfo>("select * from ProjectInfo ORDER BY LastAccessed DESC"));
            }
        }

        public void AddProject(ProjectInfo project)
        {
            project.Id = m_NextIdController.GetNextId<ProjectInfo>();

            m_Repos.Insert(project);

            RaisePropertyChanged(() => RecentProjects);
        }

        public void UpdateProject(ProjectInfo project)
        {
            m_Repos.Update(project, project.Id);

            RaisePropertyChanged(() => RecentProjects);
        }

        public void DeleteProject(Application.ProjectInfo project)
        {
            m_Repos.Delete(project);

            RaisePropertyChanged(() => RecentProjects);
        }

        /// <summary>
        /// A positive Id marks a stored row to update; zero or less gets the next id and is
        /// inserted, e.g. a new Setting with Id 0 becomes an insert.
        /// </summary>
        public void UpsetSetting(Setting setting)
        {
            if (setting.Id > 0)
            {
                m_Repos.Update(setting, setting.Id);
                return;
            }

            setting.Id = m_NextIdController.GetNextId<Setting>();
            m_Repos.Insert(setting);
        }

        #endregion
    }
}
