using System;

namespace DALRIZO.DataStudio.Data.Project.Model
{
	public class ProjectVersion
	{
		/// <summary>
		/// Fully initializes a new instance of the <see cref="ProjectVersion"/> class.
		/// </summary>
		public ProjectVersion()
		{
			// Defaults for a new project: the name "Untitled" and a UTC creation time.
			this.ProjectName = "Untitled";
			this.CreationTimestamp = DateTime.UtcNow;
		}

		public long Id { get; set; }

		public string ProjectName { get; set; }

		public string ProjectDescription { get; set; }

		public long DatabaseVersion { get; set; }

		public DateTime CreationTimestamp { get; set; }
	}
}
