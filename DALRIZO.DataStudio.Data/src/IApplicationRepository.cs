/*
 * Application-level store for settings and recent projects, exposing the recent list as an
 * observable collection for binding.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using DALRIZO.DataStudio.Data.Application;
using DALRIZO.DataStudio.Data.Application.Model;

namespace DALRIZO.DataStudio.Data
{
    public interface IApplicationRepository
    {
        IEnumerable<Setting> Settings { get; }
        ObservableCollection<ProjectInfo> RecentProjects { get; }
        void AddProject(ProjectInfo project);
        void UpdateProject(ProjectInfo project);
        void DeleteProject(ProjectInfo project);
        /// <summary>
        /// Adds the setting or updates an existing one.
        /// </summary>
        void UpsetSetting(Setting setting);
    }
}
