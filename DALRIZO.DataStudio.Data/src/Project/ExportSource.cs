/*
 * Serves export reads from one repository. The constructor fetches the repository once from the
 * lifetime controller's resource. The four query methods pass raw SQL with arguments, a parent id
 * or a row id to it unchanged and return its results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DALRIZO.DataStudio.DataAccess;
using DALRIZO.DataStudio.Utilities;

namespace DALRIZO.DataStudio.Data.Project
{
	public class ExportSource : IExportSource
	{
		private IRepository m_Repository;

		public ExportSource(ReposityLifetimeController useController)
		{
			m_Repository = useController.GetResource().DisposableResource;
		}

		public IEnumerable<T> Select<T>(string query, params object[] args)
		{
			return m_Repository.Query<T>(query, args);
		}

		public IEnumerable<T> SelectChildren<T, TParent>(long parentId)
		{
			return m_Repository.Query<T, TParent>(parentId);
		}

		public T Single<T>(string query, params object[] args)
		{
			return m_Repository.Single<T>(query, args);
		}

		public T Single<T>(long id)
		{
			return m_Repository.Single<T>(id);
		}
	}
}
