/*
 * Holds the values of one data header as observable view models, each carrying the union of its
 * sensor-output tags and data-record tags. The abstract base keeps the header query result, the
 * repository and the value collection, and supplies the model factory, the tag merge and a decimal
 * counter. ParameterPointValues starts loading in its constructor: it fetches values with tags for
 * the header's Id, orders them by record number, builds and tags the models on the UI scheduler,
 * and estimates MaxDigits from the middle of the data. Completed yields the instance itself once
 * the collection is filled.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DALRIZO.DataStudio.Data;
using DALRIZO.DataStudio.Data.Project.Model.Query;
using DALRIZO.DataStudio.Infrastructure;
using DALRIZO.DataStudio.Utilities.Extensions;

namespace DALRIZO.DataStudio.Model
{
    public abstract class ParameterValues : ICompleatable<ParameterValues>
    {
        protected readonly DataHeaderQueryResult m_QueryResult;
        protected readonly IProjectRepository m_ProjectRepository;
        protected readonly IApplicationResources m_ApplicationResources;

        #region Constructors

        protected ParameterValues(DataHeaderQueryResult queryResult, IProjectRepository projectRepository, IApplicationResources applicationResources)
        {
            m_QueryResult = queryResult;
            m_ProjectRepository = projectRepository;
            m_ApplicationResources = applicationResources;

            Values = new ObservableCollection<ParameterValueModelBase>();
        }

        #endregion Constructors

        public int MaxDigits { get; protected set; }
        /// <summary>
        /// Assigned by the subclass constructor; the base class never sets it.
        /// </summary>
        public Task<ParameterValues> Completed { get; set; }

        public ObservableCollection<ParameterValueModelBase> Values { get; private set; }

        protected ParameterValueModel CreateParameterValueModel(ParameterValuesQueryResult v)
        {
            return new ParameterValueModel(m_ProjectRepository, m_QueryResult.Format, v);
        }

        /// <summary>
        /// Counts significant decimals in the value's invariant-culture string by trimming trailing
        /// zeros and counting characters after the '.': a string "12.3400" becomes "12.34" and
        /// gives 2, while "100" has no '.', so SkipWhile consumes everything and the count is 0.
        /// </summary>
        protected static int Count(ParameterValueModel p)
        {
            string str = p.Value.ToFloatingPointString(System.Globalization.NumberFormatInfo.InvariantInfo);
            string trimmed = str.TrimEnd(new[] { '0' });
            var decimals = trimmed.SkipWhile(c => c!='.').Skip(1);
            return decimals.Count();
        }

        /// <summary>
        /// Materializes the sequence once so the tagged models are the same objects placed in
        /// Values; enumerating a lazy Select twice would build new models. Sensor-output tags are
        /// added first, then record tags, each skipped if Tags already contains it, so a tag
        /// present at both levels appears once. Values is then cleared and refilled; LoadValues
        /// runs this on the UI scheduler.
        /// </summary>
        protected List<ParameterValueModelBase> UpdateValues(IEnumerable<ParameterValueModelBase> result)
        {
            var list = result.ToList();

            foreach (var parameterValueModelBase in list)
            {
                parameterValueModelBase.SensorTags = m_ProjectRepository.GetSensorOutputTags(parameterValueModelBase.SensorOutputId);
                foreach (var tag in parameterValueModelBase.SensorTags)
                {
                    if (!parameterValueModelBase.Tags.Contains(tag))
                    {
                        parameterValueModelBase.Tags.Add(tag);
                    }
                }

                parameterValueModelBase.RecordTags = m_ProjectRepository.GetDataRecordTags(parameterValueModelBase.RecordNumberId);
                foreach (var tag in parameterValueModelBase.RecordTags)
                {
                    if (!parameterValueModelBase.Tags.Contains(tag))
                    {
                        parameterValueModelBase.Tags.Add(tag);
                    }
                }
            }

            Values.Clear();
            foreach (var value in list)
            {
                Values.Add(value);
            }
            return list;
        }

        static readonly TagDefinitionEqualityComparer s_TagDefinitionEqualityComparer = new TagDefinitionEqualityComparer();

    }

    public class ParameterPointValues : ParameterValues
    {
        public ParameterPointValues(DataHeaderQueryResult queryResult, IProjectRepository projectRepository, IApplicationResources applicationResources, CancellationToken cancellationToken)
            : base(queryResult, projectRepository, applicationResources)
        {
            Completed = LoadValues(cancellationToken);
        }

        private Task<ParameterValues> LoadValues(CancellationToken token)
        {
            // The ordering and Select are lazy, so the models are actually created when
            // UpdateValues lists them inside the UI-scheduled continuation.
            return
                m_ProjectRepository.GetParameterValuesWithTags(token, m_QueryResult.Id)
                    .ContinueWith(t => t.Result.OrderBy(v => v.RecordNumber).Select(CreateParameterValueModel))
                    .ContinueWith(t =>
                                  {
                                      try
                                      {

                                          var result = UpdateValues(t.Result);

                                          // With fewer than 10 values MaxDigits keeps its default
                                          // of 0. Otherwise ten models around the middle are
                                          // sampled: for 25 values Skip(25 / 2 - 5) skips 7 and
                                          // takes items 7 to 16.
                                          if (result.Count >= 10)
                                          {
                                              //get the 10 values from the middle of the dataset
                                              var center = result.OfType<ParameterValueModel>().Skip(result.Count / 2 - 5).Take(10);


                                              double avgLength = center.Select(Count).Average();
                                              // Math.Round defaults to banker's rounding, so an
                                              // average of 2.5 becomes 2 and 3.5 becomes 4; the
                                              // rounded value is then clamped to 0 to 15.
                                              double roundedAvgLength = Math.Round(avgLength, 0);
                                              if (roundedAvgLength > 15)
                                              {
                                                  MaxDigits = 15;
                                              }
                                              else if (roundedAvgLength < 0)
                                              {
                                                  MaxDigits = 0;
                                              }
                                              else
                                              {
                                                  MaxDigits = (int)roundedAvgLength;
                                              }
                                          }
                                          return (ParameterValues)this;

                                      }
                                      catch (Exception)
                                      {
                                          // A failure pauses an attached debugger and is then
                                          // rethrown, so Completed ends faulted.
                                          if (System.Diagnostics.Debugger.IsAttached)
                                              System.Diagnostics.Debugger.Break();
                                          throw;
                                      }
                                  },
                    m_ApplicationResources.UiTaskScheduler);
        }
    }
}
