/*
 * Registers the ProjectInfo and Setting tables with the base id controller, handing each the
 * callback that returns a table's highest id.
 */
using System;
using DALRIZO.DataStudio.Data.Application.Model;

namespace DALRIZO.DataStudio.Data.Application
{
    public class ApplicationNextIdController : NextIdControllerBase
    {
        protected override void PopulateDictionary(Func<string, int> getMaxId)
        {
            AddTable<ProjectInfo>(getMaxId);
            AddTable<Setting>(getMaxId);
        }
    }
}
