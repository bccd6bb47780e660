/*
 * Loads the values of an array parameter and presents each record as one ParameterMultiValueModel.
 * The constructor starts LoadValues and stores its task in Completed. The query rows are grouped
 * by record number, each group is ordered by array index, and the grouped list goes to
 * UpdateValues on the UI task scheduler. A sample of grouped records then sets MaxDigits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DALRIZO.DataStudio.Data;
using DALRIZO.DataStudio.Data.Project.Model.Query;
using DALRIZO.DataStudio.Infrastructure;

namespace DALRIZO.DataStudio.Model
{
    public class ParameterMultiValues : ParameterValues
    {
        public ParameterMultiValues(DataHeaderQueryResult queryResult, IProjectRepository projectRepository, IApplicationResources applicationResources, CancellationToken cancellationToken)
            : base(queryResult, projectRepository, applicationResources)
        {
            // Completed resolves to this instance once the values are grouped and MaxDigits has
            // been updated.
            Completed = LoadValues(cancellationToken);
        }

        protected Task<ParameterValues> LoadValues(CancellationToken token)
        {
            // The grouping continuation is given no scheduler. The second continuation is bound to
            // the UI task scheduler because it calls UpdateValues and sets MaxDigits.
            return m_ProjectRepository.GetParameterValues(token, m_QueryResult.Id)
                      .ContinueWith(t =>
                          {
                              // Reading t.Result rethrows a failed query, which faults this
                              // continuation and then the next one, which also reads t.Result.
                              var groupValues = from v in t.Result
                                                group v by v.RecordNumber
                                                    into group_of_values
                                                    select CreateArrayValue(group_of_values);

                              return groupValues.ToList();
                          })
                      .ContinueWith(t =>
                      {
                          var vals = UpdateValues(t.Result);
                          // Update the maximum decimals to use if at least 10 points are available.
                          if (vals.Count >= 10)
                          {
                              // Samples ten grouped records from the middle. With 30 records,
                              // Skip(10).Take(10) covers indexes 10 to 19, and with exactly 10
                              // records it is Skip(0). The mean of their decimal counts is rounded
                              // and clamped to 0..15, so an average of 3.4 gives MaxDigits 3.
                              var average = vals.OfType<ParameterMultiValueModel>().Skip((vals.Count/2) - 5).Take(10)
                                                .Select(x => Count(x)).Average();
                              var newDigits = Math.Round(average, 0);
                              if(newDigits > 15)
                              {
                                  MaxDigits = 15;
                              }
                              else if(newDigits < 0)
                              {
                                  MaxDigits = 0;
                              }
                              else
                              {
                                  MaxDigits = (int)newDigits;
                              }
                          }

                          return (ParameterValues)this;
                      }, m_ApplicationResources.UiTaskScheduler);
        }

        /// <summary>
        /// A grouped record's decimal count is that of its first array element, measured by the
        /// base ParameterValues.Count; an empty group counts as 0.
        /// </summary>
        private static int Count(ParameterMultiValueModel p)
        {

            var firstInValue = p.Values.FirstOrDefault();

            if (firstInValue == null)
                return 0;
            
            return ParameterValues.Count(firstInValue);
        }

        /// <summary>
        /// Builds one grouped model per record number. Its elements are sorted by ArrayIndex, and
        /// null indexes sort before any number.
        /// </summary>
        private ParameterMultiValueModel CreateArrayValue(IGrouping<long, ParameterValuesQueryResult> group)
        {
            var orderedValues = (from v in @group
                                 select CreateParameterValueModel(v)).OrderBy(p => p.ArrayIndex);

            return CreateMultiParameterValueModel(orderedValues);
        }

        /// <summary>
        /// Every grouped model shares this series' repository and display format.
        /// </summary>
        protected ParameterMultiValueModel CreateMultiParameterValueModel(IEnumerable<ParameterValueModel> arrayValues)
        {
            return new ParameterMultiValueModel(m_ProjectRepository, m_QueryResult.Format, arrayValues);
        }
    }
}
